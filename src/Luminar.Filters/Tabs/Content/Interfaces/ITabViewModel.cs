using Common.Infrastructure.ImageProcessing.Layers;

namespace Luminar.Filters.Tabs.Content.Interfaces
{
    /// <summary>
    /// What the tab frame calls on a tab.
    /// </summary>
    public interface ITabViewModel
    {
        bool IsSelected { get; set; }

        void OnNavigateTo();

        void OnNavigateFrom();

        void SetCurrentLayer(LayerInfo layerInfo);
    }
}
