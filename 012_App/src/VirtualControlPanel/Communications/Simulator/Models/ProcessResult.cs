/*
 * Carries the outcome of processing a message: an optional answer and an optional error text.
 */
using System.Diagnostics;

namespace VirtualControlPanel.Communications.Simulator.Models
{
    public class ProcessResult
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _error;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _answer;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _ReturnError = false;

        public ProcessResult(string answer = null, string error = null)
        {
            Error = error;
            Answer = answer;
        }

        /// <summary>
        /// True when Error is null, empty or whitespace, so a result with neither answer nor error
        /// still counts as success; ReturnError is a separate flag and does not affect this.
        /// </summary>
        public bool Succeded => string.IsNullOrEmpty(Error) || string.IsNullOrWhiteSpace(Error);

        public string Error { get => _error; private set => _error = value; }

        public string Answer { get => _answer; private set => _answer = value; }

        public bool ReturnError { get => _ReturnError; set => _ReturnError = value; }

    }
}
