/*
 * Builds filter DTO trees from adjustment layer info looked up by filter type. CreateFilter
 * fetches the layer info, throws if it is absent, and recursively builds a FilterDTO whose effects
 * are cloned and whose children become sub-filters tagged with their parent's ID. GetFilterName
 * uses the same lookup but falls back to the enum text instead of throwing.
 */
using Common.Core.DataModels;
using Common.Core.DTO;
using Common.Core.Interfaces.Filters;
using Common.Infrastructure.Common.Collections;
using Common.Infrastructure.Enums;
using Common.Infrastructure.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using Unity;

namespace Luminar.RightPanel.Filters
{
    public class FiltersDTOFactory : IFiltersDTOFactory
    {
        private readonly IFiltersInfo _filtersInfo;

        // This constructor used by Unity
        [InjectionConstructor]
        public FiltersDTOFactory(IFiltersInfo filtersInfo)
        {
            _filtersInfo = filtersInfo;
        }

        public IFilterDTO CreateFilter(FilterType filterType)
        {
            return CreateFiltersGroupDTO(filterType);
        }

        public string GetFilterName(FilterType filterType)
        {
            var filterInfo = _filtersInfo.GetAdjustmentLayerInfo(filterType);
            // A FilterType with no registered layer info yields its enum name rather than an
            // error.
            return filterInfo?.Name ?? filterType.ToString();
        }

        private IFilterDTO CreateFiltersGroupDTO(FilterType filterType)
        {
            var filterInfo = _filtersInfo.GetAdjustmentLayerInfo(filterType);

            if (filterInfo == null)
                throw new ArgumentException($"_filtersInfo does not contains layer with id ={filterType}",
                    nameof(filterType));

            // The top-level filter is created with layerId 0; only sub-filters receive a parent
            // ID.
            return CreateFilterDTO(filterInfo, 0);
        }

        private static IFilterDTO CreateFilterDTO(AdjustmentLayerInfo layerInfo, uint layerId)
        {
            var effectGroupData = layerInfo.GetEffectsGroups();

            var dto = new FilterDTO(layerInfo.FilterType, layerInfo.Name, layerInfo.NameOriginal, layerInfo.Order, effectGroupData, 0, 0, false, layerId);

            dto.Effects = CreateFilterEffectsList(layerInfo.GetAllEffects());

            // A null Child list leaves SubFilters null rather than empty.
            dto.SubFilters = layerInfo.Child?.Select(x => CreateFilterDTO(x, dto.ID)).ToExtendedReadOnly();

            return dto;
        }

        private static List<IEffectDTO> CreateFilterEffectsList(List<IEffectDTO> effects)
        {
            var result = new List<IEffectDTO>();
            // Grouping by EffectName reorders the clones so equal names sit together, in order of
            // first appearance: names A, B, A come out as A, A, B.
            foreach (var grouping in effects.GroupBy(p => p.EffectName))
            {
                foreach (var x in grouping)
                {
                    result.Add((IEffectDTO)((ICloneable)x).Clone());
                }
            }

            return result;
        }
    }
}
