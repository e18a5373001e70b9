/*
 * Specialises the base filters group with data from an IExtendedGroupInfo: its hint goes to the
 * base constructor, its view generator builds the panel views from the group model and the current
 * image document, and its gradient endpoints feed the icon colours. Navigating to a module expands
 * the matching instrument, and UpdateFiltersEnabled asks each filter model to recheck whether it
 * is enabled.
 */
using Common.Core.DataModels;
using Common.Core.Interfaces.Filters;
using Common.Infrastructure.Enums;
using Luminar.Core.Storages;
using Luminar.Filters.DataModels.PanelItems;
using Luminar.Filters.Interfaces;
using Luminar.Filters.ViewModels;
using Luminar.Filters.ViewModels.Base;
using System.Linq;
using System.Threading.Tasks;

namespace Luminar.RightPanel.ViewModels.TabsContent
{
    public class FiltersGroupViewModel : BaseFiltersGroupViewModel
    {
        private readonly IFilterIconsColorProvider _filterIconsColorProvider;
        private readonly IExtendedGroupInfo _groupInfo;

        public FiltersGroupViewModel(LuminarStorage luminarStorage, IFiltersDTOFactory filtersDTOFactory, IFiltersFactory filtersFactory, IFilterIconsColorProvider filterIconsColorProvider, IExtendedGroupInfo groupInfo)
            : base(luminarStorage, filtersDTOFactory, filtersFactory, groupInfo.Hint)
        {
            _filterIconsColorProvider = filterIconsColorProvider;
            _groupInfo = groupInfo;
        }

        public Task OnNavigateToModuleAsync(NavigationToViewEnum currentMode)
        {
            // When no instrument's Mode matches, GetToolByMode returns null and a completed task
            // is returned, so callers can always await the result.
            return GetToolByMode(currentMode)?.ExpandAsync() ?? Task.CompletedTask;
        }

        public void UpdateFiltersEnabled()
        {
            foreach (var f in GetFiltersViewModels())
                f.GetModel().CheckFilterEnable();
        }

        private InstrumentViewModel GetToolByMode(NavigationToViewEnum currentMode)
        {
            return GetItemsData<InstrumentViewModel>().FirstOrDefault(x => x.Mode == currentMode);
        }

        protected override System.Collections.Generic.List<IFilterView> CreateViews()
        {
            return _groupInfo.GenerateViews(FiltersGroupModel, LuminarStorage.CurrentImageDocument).ToList();
        }

        protected override string GetIconColor(int index)
        {
            return _filterIconsColorProvider.GetIconColor(CreateIconColor(index));
        }

        private IconColor CreateIconColor(int index)
        {
            // Each icon's colour depends on its index and the current number of filters, together
            // with the group's start and end gradient colours.
            return new IconColor(_groupInfo.StartGradientColor, _groupInfo.EndGradientColor, Filters.Count, index);
        }
    }
}
