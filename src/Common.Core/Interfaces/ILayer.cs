/*
 * The minimal layer contract, a string Id, used as CurrentLayerChanged's payload.
 */
namespace Common.Core.Interfaces
{
    public interface ILayer
    {
        string Id { get; }
    }
}
