/*
 * An effect name wrapped as a DTO; Clone makes a shallow copy, which covers its single immutable
 * string property.
 */
using System;

namespace Common.Core.DTO
{
    public interface IEffectDTO
    {
        string EffectName { get; }
    }

    public class EffectDTO : IEffectDTO, ICloneable
    {
        public string EffectName { get; }

        public EffectDTO(string effectName)
        {
            EffectName = effectName;
        }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
