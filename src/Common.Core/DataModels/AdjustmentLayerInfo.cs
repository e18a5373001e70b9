/*
 * Describes one adjustment layer of a filter type: its names, order, effects grouped under names
 * and optional child layers. The grouped effects are held privately and handed out either as they
 * are by GetEffectsGroups or flattened by GetAllEffects.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Core.DTO;
using Common.Infrastructure.Enums;

namespace Common.Core.DataModels
{
    public class AdjustmentLayerInfo
    {
        private readonly List<(string Name, List<IEffectDTO> Effects)> _effectsGroups;

        public FilterType FilterType { get; }

        public string Name { get; }

        public string NameOriginal { get; }

        public int Order { get; }

        /// <summary>
        /// The sub-layers; null when there are none.
        /// </summary>
        public List<AdjustmentLayerInfo> Child { get; }

        public AdjustmentLayerInfo(FilterType filterType, string name, string nameOriginal, int order,
            List<(string Name, List<IEffectDTO> Effects)> effectsGroups, List<AdjustmentLayerInfo> child = null)
        {
            FilterType = filterType;
            Name = name;
            NameOriginal = nameOriginal;
            Order = order;
            _effectsGroups = effectsGroups;
            Child = child;
        }

        public List<(string Name, List<IEffectDTO> Effects)> GetEffectsGroups()
        {
            return _effectsGroups;
        }

        /// <summary>
        /// Concatenates the effects of every group, in group order, into a new list; e.g. groups of
        /// 2 and 3 effects give 5. A null group list makes SelectMany throw.
        /// </summary>
        public List<IEffectDTO> GetAllEffects()
        {
            return _effectsGroups.SelectMany(x => x.Effects).ToList();
        }
    }
}
