/*
 * Gathers error messages in a list that grows with each AddError call, and keeps a block flag that
 * is fixed when the object is built.
 */
using System.Collections.Generic;

namespace VirtualControlPanel.CrossPlatform.Services.Scripting.Errors
{
    abstract class BaseError : IErrors
    {
        public BaseError(bool shouldBlock = false)
        {
            Block = shouldBlock;
            InternalErrors = new List<string>();
        }

        private IEnumerable<string> Errors { get => InternalErrors; }
        private IList<string> InternalErrors { get; }
        private bool Block { get; }

        public void AddError(string error)
        {
            InternalErrors.Add(error);
        }

        public IEnumerable<string> GetErrors()
        {
            // Returns the live list itself, so messages added later still show up in it.
            return Errors;
        }

        public bool ShouldBlock()
        {
            return Block;
        }
    }
}
