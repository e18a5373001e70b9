using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Common.Infrastructure.Common.Extensions
{
    public static class TaskExtensions
    {
        /// <summary>
        /// Fire and forget; a fault is still observed, so it is never rethrown as unobserved.
        /// </summary>
        public static void DontAwait(this Task task)
        {
            task.ContinueWith(t => t.Exception, TaskContinuationOptions.OnlyOnFaulted);
        }

        /// <summary>
        /// Awaits without returning to the captured context.
        /// </summary>
        public static ConfiguredTaskAwaitable FreeContext(this Task task)
        {
            return task.ConfigureAwait(false);
        }
    }
}
