// Stand-in for the maker's FenleVik.WindowsHelpers.TaskEx: waiting on a condition without blocking.
using System;
using System.Threading.Tasks;

namespace FenleVik.WindowsHelpers
{
    public static class TaskEx
    {
        /// <summary>Completes once the condition holds, checking it every frequency milliseconds.</summary>
        public static async Task WaitUntil(Func<bool> condition, int frequency)
        {
            while (!condition())
            {
                await Task.Delay(frequency).ConfigureAwait(false);
            }
        }
    }
}
