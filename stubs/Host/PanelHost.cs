// Stand-in for the host program: it makes the services that the panel is handed, the panel
// layout (a Tools and an Edits button over the real tabs) and the edit frame itself.
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Core.Interfaces.Filters;
using Common.Infrastructure.ApplicationEnvironment;
using Common.Infrastructure.Enums;
using Common.Infrastructure.Logics;
using Common.Settings;
using Luminar.Core.Documents;
using Luminar.Core.Storages;
using Luminar.Filters.DataModels.PanelItems;
using Luminar.Filters.Interfaces;
using Luminar.Filters.Models;
using Luminar.Filters.Tabs;
using Luminar.Filters.Tabs.Buttons;
using Luminar.RightPanel.Filters;
using Luminar.RightPanel.ViewModels;
using Luminar.RightPanel.ViewModels.TabButtons;
using Luminar.RightPanel.ViewModels.Tabs;
using Luminar.RightPanel.ViewModels.TabsContent;
using Prism.Events;
using Unity;

namespace Host
{
    public class PanelHost
    {
        public IFiltersDTOFactory FiltersDTOFactory { get; }

        public ComposerStorage Storage { get; } = new ComposerStorage();

        public EventAggregator Events { get; } = new EventAggregator();

        public FilterValuesSaver FilterValues { get; } = new FilterValuesSaver();

        public QuickCompareValueSaver QuickCompareValues { get; } = new QuickCompareValueSaver();

        public Settings Settings { get; } = new Settings();

        public TabNavigator Navigator { get; } = new TabNavigator();

        public ToolsTabViewModel ToolsTab { get; }

        public EditsTabViewModel EditsTab { get; }

        public DevelopViewModel Frame { get; }

        public PanelHost()
        {
            var container = new UnityContainer();
            container.RegisterInstance<IFiltersInfo>(new FiltersInfo());
            container.RegisterType<IFiltersDTOFactory, FiltersDTOFactory>();
            FiltersDTOFactory = container.Resolve<IFiltersDTOFactory>();

            var dispatcher = new Dispatcher();
            var luminarStorage = new LuminarStorage { CurrentImageDocument = new Document() };
            var collapser = new Collapser();
            var filtersFactory = new FiltersFactory(Storage, collapser);
            var iconsColorProvider = new IconColorProvider();

            ToolsTab = new ToolsTabViewModel(Storage, "Tools");
            ToolsTab.FilterGroups.AddRange(new[]
            {
                new GroupInfo(Storage, collapser, "Essentials", "#FF0000", "#0000FF",
                    (FilterType.Light, NavigationToViewEnum.Default), (FilterType.Color, NavigationToViewEnum.Default), (FilterType.Crop, NavigationToViewEnum.Crop)),
                new GroupInfo(Storage, collapser, "Portrait", "#00FF00", "#00FF00", (FilterType.Portrait, NavigationToViewEnum.Portrait))
            }.Select(x => new FiltersGroupViewModel(luminarStorage, FiltersDTOFactory, filtersFactory, iconsColorProvider, x)));
            EditsTab = new EditsTabViewModel("Edits", filtersFactory, Storage, Settings, collapser, new TabStateReporter(), dispatcher);

            var layout = new Layout(
                new ButtonInfo(() => new ToolsTabButtonViewModel(ToolsTab, collapser)),
                new ButtonInfo(() => new EditsTabButtonViewModel(EditsTab, collapser)));
            Frame = new DevelopViewModel(dispatcher, luminarStorage, FilterValues, QuickCompareValues, Events,
                new RightPanelNavigation(), layout, Navigator, Storage);
        }
    }

    public class Dispatcher : IDispatcher
    {
        public void BeginInvoke(Action action) => action();

        public void BeginInvoke(Action action, DispatcherPriority priority) => action();
    }

    public class Settings : ICommonSettings
    {
        public VisibilitySettings VisibilitySettings { get; } = new VisibilitySettings();

        public void SetHistoryHintVisibility(bool isVisible) => VisibilitySettings.HistoryHintVisibility = isVisible;
    }

    public class TabStateReporter : IToolsFiltersTabStateReporter
    {
        public int EditsTabLoads { get; private set; }

        public void RaiseEditsTabLoaded() => EditsTabLoads++;
    }

    public class RightPanelNavigation : IRightPanelNavigationModel
    {
        public NavigationToViewRightPanelEnum View { get; private set; }

        public void SetView(NavigationToViewRightPanelEnum view) => View = view;
    }

    public class TabNavigator : ITabNavigator<IEditTabViewModel>
    {
        public IEditTabViewModel Current { get; private set; }

        public void NavigateTo(IEditTabViewModel tab) => Current = tab;
    }

    public class Document : ILuminarImageDocument
    {
    }

    public class ButtonInfo : IPanelButtonInfo
    {
        private readonly Func<ITabButton<IEditTabViewModel>> _create;

        public ButtonInfo(Func<ITabButton<IEditTabViewModel>> create) => _create = create;

        public ITabButton<IEditTabViewModel> Create() => _create();
    }

    public class Layout : IEditPanelLayoutDeserializer
    {
        private readonly IPanelButtonInfo[] _buttons;

        public Layout(params IPanelButtonInfo[] buttons) => _buttons = buttons;

        public IEnumerable<IPanelButtonInfo> GetButtonsInfo() => _buttons;
    }
}
