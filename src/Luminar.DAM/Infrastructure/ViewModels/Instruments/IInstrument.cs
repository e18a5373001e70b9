using System;
using System.Threading.Tasks;

namespace Luminar.DAM.Infrastructure.ViewModels.Instruments
{
    public interface IInstrument
    {
        bool IsHighlighted { get; }

        bool IsCollapsed { get; }

        /// <summary>
        /// The argument tells whether an expand is still in progress.
        /// </summary>
        event Action<bool> CollapsedChanged;

        Task ExpandAsync();

        Task CollapseAsync(bool isFast);
    }
}
