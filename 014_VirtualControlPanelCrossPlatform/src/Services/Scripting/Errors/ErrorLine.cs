/*
 * Error collection tagged with a line number; base() leaves it non-blocking.
 */
namespace VirtualControlPanel.CrossPlatform.Services.Scripting.Errors
{
    class ErrorLine : BaseError
    {
        public ErrorLine(int number) : base()
        {
            Number = number;
        }

        public int Number { get; set; }
    }
}
