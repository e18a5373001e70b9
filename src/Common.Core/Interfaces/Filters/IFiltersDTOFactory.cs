/*
 * Contracts that turn a filter type into a DTO or a name, and look up a type's adjustment layer
 * description, which may be null.
 */
using Common.Core.DataModels;
using Common.Core.DTO;
using Common.Infrastructure.Enums;

namespace Common.Core.Interfaces.Filters
{
    public interface IFiltersDTOFactory
    {
        IFilterDTO CreateFilter(FilterType filterType);

        string GetFilterName(FilterType filterType);
    }

    public interface IFiltersInfo
    {
        /// <summary>
        /// Null when the filter type is unknown.
        /// </summary>
        AdjustmentLayerInfo GetAdjustmentLayerInfo(FilterType filterType);
    }
}
