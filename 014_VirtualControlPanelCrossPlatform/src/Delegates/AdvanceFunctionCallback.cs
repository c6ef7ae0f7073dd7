/*
 * Callback type for advanced-function actions; it takes no arguments and returns nothing.
 */
namespace VirtualControlPanel.CrossPlatform.Delegates {
    public delegate void AdvancedFunctionCallback ( );
}
