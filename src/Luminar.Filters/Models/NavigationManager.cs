using System.Threading.Tasks;

namespace Luminar.Filters.Models
{
    /// <summary>
    /// The program's navigation state.
    /// </summary>
    public class NavigationManager
    {
        public static NavigationManager Instance { get; } = new NavigationManager();

        /// <summary>
        /// Set by the host when it enters brush mode.
        /// </summary>
        public bool IsBrushMode { get; set; }

        public Task ExitBrushModeAsync()
        {
            IsBrushMode = false;
            return Task.CompletedTask;
        }
    }
}
