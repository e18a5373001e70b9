/*
 * Holds the current image document; it is null until someone assigns one.
 */
using Luminar.Core.Documents;

namespace Luminar.Core.Storages
{
    public class LuminarStorage
    {
        public ILuminarImageDocument CurrentImageDocument { get; set; }
    }
}
