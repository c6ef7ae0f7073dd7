/*
 * Kind of power source: AC or DC.
 */
namespace VirtualControlPanel.CrossPlatform.Enums {

    public enum EPowerSource {
        AC,
        DC
    }
}
