using System.Threading.Tasks;
using Luminar.DAM.Infrastructure.ViewModels.Instruments;

namespace Common.Core.Interfaces.Instruments
{
    public interface IInstrumentCollapser
    {
        void FastCollapseLastExpanded();

        /// <summary>
        /// Collapses the last expanded instrument unless it is the one given; null keeps none.
        /// </summary>
        Task CollapseLastExpandedAsync(IInstrument instrumentToKeep);
    }
}
