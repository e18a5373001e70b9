using Common.Infrastructure.Enums;

namespace Common.Infrastructure.ImageProcessing.Layers.Edits
{
    /// <summary>
    /// One step of a layer's edit history.
    /// </summary>
    public interface IEditModel
    {
        string Id { get; }

        FilterType FilterType { get; }

        bool IsCurrent { get; }

        bool IsRawDevelop { get; }
    }
}
