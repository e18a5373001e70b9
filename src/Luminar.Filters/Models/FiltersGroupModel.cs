/*
 * Bundles the two factories a tool group needs with the layer the group works on. LayerInfo is
 * settable and not set by the constructor, so it stays null until assigned.
 */
using Common.Core.Interfaces.Filters;
using Common.Infrastructure.ImageProcessing.Layers;
using Luminar.Filters.Interfaces;

namespace Luminar.Filters.Models
{
    /// <summary>
    /// What the views of a tool group are generated with.
    /// </summary>
    public class FiltersGroupModel
    {
        public IFiltersDTOFactory FiltersDTOFactory { get; }

        public IFiltersFactory FiltersFactory { get; }

        public LayerInfo LayerInfo { get; set; }

        public FiltersGroupModel(IFiltersDTOFactory filtersDTOFactory, IFiltersFactory filtersFactory)
        {
            FiltersDTOFactory = filtersDTOFactory;
            FiltersFactory = filtersFactory;
        }
    }
}
