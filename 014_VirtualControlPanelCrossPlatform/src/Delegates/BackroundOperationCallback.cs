/*
 * Async callback type that is told whether a background operation succeeded and returns a
 * Task<bool>.
 */
using System.Threading.Tasks;

namespace VirtualControlPanel.CrossPlatform.Delegates {
    public delegate Task<bool> BackroundOperationCallback ( bool IsSucceeded );
}
