/*
 * Gives every model the SynchronizeDispatcher base, which supplies OnPropertyChanged.
 */
using FenleVik.CoreHelpers.UI;

namespace VirtualControlPanel.CrossPlatform.Models.Base
{
    public class BaseModel : SynchronizeDispatcher
    {
    }
}
