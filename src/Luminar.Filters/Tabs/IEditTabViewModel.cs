using Common.Core.Enums;
using Luminar.Filters.Tabs.Content.Interfaces;

namespace Luminar.Filters.Tabs
{
    public interface IEditTabViewModel : ITabViewModel
    {
        ButtonType Type { get; }
    }

    /// <summary>
    /// Shows a tab's content in the panel; the host implements it.
    /// </summary>
    public interface ITabNavigator<in T>
    {
        void NavigateTo(T tab);
    }
}
