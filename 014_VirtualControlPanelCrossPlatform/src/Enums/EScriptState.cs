/*
 * States of a script run, from Idle and Ready through Running, Debug and Paused to Done, Stoped,
 * Canceled and Terminated.
 */
namespace VirtualControlPanel.CrossPlatform.Enums {

    public enum EScriptState {
        Idle,
        Ready,
        Running,
        Debug,
        Paused,
        Done,
        Stoped,
        Canceled,
        Terminated
    }
}
