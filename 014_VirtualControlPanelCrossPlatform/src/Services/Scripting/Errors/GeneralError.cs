/*
 * Error collection whose block flag the caller chooses, default false.
 */
namespace VirtualControlPanel.CrossPlatform.Services.Scripting.Errors
{
    class GeneralError : BaseError
    {
        public GeneralError(bool shouldBlock = false) : base(shouldBlock) { }
    }
}
