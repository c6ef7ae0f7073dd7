/*
 * Parameterless fatal-error callback, the type that IMessagesEngine.SetFatalErrorCallBackFunction
 * accepts.
 */
namespace VirtualControlPanel.DeviceAccess
{
    public delegate void CallBackFatalError();
}
