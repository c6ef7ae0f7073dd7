using VirtualControlPanel.CrossPlatform.Enums;

namespace VirtualControlPanel.CrossPlatform.Services.DeviceFunctionality
{
    /// <summary>
    /// Options for how the tab view reacts when device functionality changes.
    /// </summary>
    public class TabsOptions
    {
        /// <summary>
        /// Indicates that the on activated event should not be executed
        /// </summary>
        public bool SkipInitialize { get; set; }

        /// <summary>
        /// Indicates that the on deactivated event should not be executed
        /// </summary>
        public bool AvoidSwitching { get; set; }

        /// <summary>
        /// Indicate wheater to change the current tab
        /// </summary>
        public EView ? InitialTab { get; set; }

    }
}
