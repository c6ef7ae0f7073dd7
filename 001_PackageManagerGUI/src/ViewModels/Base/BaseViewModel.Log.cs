namespace PackageManager.GUI.ViewModels.Base
{
    internal abstract partial class BaseViewModel
    {
        /// <summary>
        /// The other half of BaseViewModel: log lines go to the bundle's log.
        /// </summary>
        private void LogMessage(string message)
        {
            if (logMessage == null)
            {
                logMessage = Bundle.LogMessage;
            }
            logMessage(message);
        }
    }
}
