/*
 * Describes a filter for the panel: its type, names, order, grouped effects and sub-filters, along
 * with an ID unique in the process. The constructor sets everything except Effects and SubFilters,
 * which stay null until a caller assigns them.
 */
using System.Collections.Generic;
using System.Threading;
using Common.Infrastructure.Enums;

namespace Common.Core.DTO
{
    public interface IFilterDTO
    {
        uint ID { get; }

        uint LayerId { get; }

        FilterType FilterType { get; }

        string Name { get; }

        string NameOriginal { get; }

        int Order { get; }

        List<(string Name, List<IEffectDTO> Effects)> EffectsGroups { get; }

        List<IEffectDTO> Effects { get; }

        IReadOnlyList<IFilterDTO> SubFilters { get; }
    }

    public class FilterDTO : IFilterDTO
    {
        /// <summary>
        /// Shared by every FilterDTO; Interlocked.Increment gives concurrent constructions distinct
        /// values, so the first DTO gets 1, the next 2, and so on.
        /// </summary>
        private static uint _lastId;

        /// <summary>
        /// Unique for every DTO made in this process.
        /// </summary>
        public uint ID { get; } = Interlocked.Increment(ref _lastId);

        /// <summary>
        /// The ID of the parent DTO; 0 at the top level.
        /// </summary>
        public uint LayerId { get; }

        public FilterType FilterType { get; }

        public string Name { get; }

        public string NameOriginal { get; }

        public int Order { get; }

        public List<(string Name, List<IEffectDTO> Effects)> EffectsGroups { get; }

        // Nothing in the panel reads the next three values; the factory passes 0, 0 and false.
        public int FirstValue { get; }

        public int SecondValue { get; }

        public bool Flag { get; }

        /// <summary>
        /// Settable and not filled by the constructor, unlike most properties; readers must allow
        /// for null until it is assigned.
        /// </summary>
        public List<IEffectDTO> Effects { get; set; }

        /// <summary>
        /// Also left null by the constructor; PrintDto in Program treats null as no sub-filters.
        /// </summary>
        public IReadOnlyList<IFilterDTO> SubFilters { get; set; }

        public FilterDTO(FilterType filterType, string name, string nameOriginal, int order,
            List<(string Name, List<IEffectDTO> Effects)> effectsGroups, int firstValue, int secondValue, bool flag, uint layerId)
        {
            FilterType = filterType;
            Name = name;
            NameOriginal = nameOriginal;
            Order = order;
            EffectsGroups = effectsGroups;
            FirstValue = firstValue;
            SecondValue = secondValue;
            Flag = flag;
            LayerId = layerId;
        }
    }
}
