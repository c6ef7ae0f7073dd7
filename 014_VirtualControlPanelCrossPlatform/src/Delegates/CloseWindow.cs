/*
 * Window-close callback type with an optional result object, null by default, that returns a bool.
 */
namespace VirtualControlPanel.CrossPlatform.Delegates {
    public delegate bool CloseWindow ( object childWindowResult = null );
}
