/*
 * Runs a synchronous action on a thread-pool thread and returns the task that tracks it.
 */
using System;
using System.Threading.Tasks;

namespace VirtualControlPanel.CrossPlatform.Helpers
{
    public static class AsyncWapperHelper
    {
        public static Task WrapAsync(Action action)
        {
            return Task.Run(action);
        }
    }

}
