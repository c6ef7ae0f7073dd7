/*
 * Declares an empty class that has only a parameterless constructor and no state.
 */
namespace VirtualControlPanel.CrossPlatform.Services.Scripting
{
    class Guide
    {
        public Guide()
        {
        }
    }
}
