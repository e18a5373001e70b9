/*
 * View-model base for the develop right panel that keeps track of which edit tab is current and
 * sends aggregated analytics. The constructor sets up two analytics aggregators, one reading
 * values through FilterValuesSaver and one through QuickCompareValueSaver, and subscribes both to
 * document, filter, layer, catalog, export and close events. It then builds the tab buttons from
 * the deserializer's button info, and the current-tab field starts on the first of them. Tab
 * changes are ignored when the same button is chosen again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Luminar.Core.Storages;
using Luminar.Filters.DataModels.PanelItems;
using Luminar.Filters.Interfaces;
using Luminar.Filters.Models;
using Luminar.Filters.Tabs;
using Luminar.Filters.Tabs.Buttons;
using Luminar.Filters.Tabs.Content;
using Luminar.RightPanel.ViewModels.Tabs;
using Common.Infrastructure.ApplicationEnvironment;
using Common.Infrastructure.Common.Extensions;
using Common.Infrastructure.Enums;
using Common.Infrastructure.ImageProcessing;
using Common.Infrastructure.ImageProcessing.Layers;
using Common.Infrastructure.Interfaces.Models;
using Common.Infrastructure.Logics;
using Prism.Events;

namespace Luminar.RightPanel.ViewModels
{
    public abstract class DevelopViewModelBase : TabbedFrameViewModel<IEditTabViewModel>
    {
        private readonly IRightPanelNavigationModel _rightPanelNavigationModel;
        
        /// <summary>
        /// Aggregates document, filter, layer, catalog, export and close events for filter-value
        /// analytics, reading data through a FilterValuesProvider.
        /// </summary>
        private readonly AnalyticsEventsAggregator<(string, Dictionary<string, string>)?> _analyticsEventsAggregator;
        /// <summary>
        /// Quick-compare aggregator, reading data through a QuickCompareDataProvider; it also
        /// listens to FilterEnabledChanged, which the filter aggregator does not.
        /// </summary>
        private readonly AnalyticsEventsAggregator<object> _analyticsQuickCompareEventsAggregator;

        private readonly FilterValuesSaver _filterValuesSaver;
        private readonly QuickCompareValueSaver _quickCompareValueSaver;

        private readonly List<ITabButton<IEditTabViewModel>> _tabButtons;
        /// <summary>
        /// The tab last switched to, compared by reference in ChangeTabCommandExecute; it is null
        /// when the deserializer returned no buttons.
        /// </summary>
        private ITabButton<IEditTabViewModel> _currentTabButton;
        
        /// <summary>
        /// Looked up again on every read; GetButton throws unless exactly one tab has this type.
        /// </summary>
        public ITabButton<IEditTabViewModel> ToolsButton => GetButton(Common.Core.Enums.ButtonType.Tools);

        public ITabButton<IEditTabViewModel> EditsButton => GetButton(Common.Core.Enums.ButtonType.Edits);

        protected DevelopViewModelBase(IDispatcher uiDispatcher, LuminarStorage luminarStorage,
            FilterValuesSaver filterValuesSaver, QuickCompareValueSaver quickCompareValueSaver,
            IEventAggregator eventAggregator, IRightPanelNavigationModel rightPanelNavigationModel,
            IEditPanelLayoutDeserializer deserializer, ITabNavigator<IEditTabViewModel> tabNavigator,
            IImageComposerStorage composerStorage) : base(uiDispatcher, luminarStorage, tabNavigator, composerStorage)
        {
            _rightPanelNavigationModel = rightPanelNavigationModel;
                
            _filterValuesSaver = filterValuesSaver;
            _quickCompareValueSaver = quickCompareValueSaver;
            
            _analyticsEventsAggregator = new AnalyticsEventsAggregator<(string, Dictionary<string, string>)?>(new FilterValuesProvider(_filterValuesSaver), eventAggregator);
            _analyticsQuickCompareEventsAggregator = new AnalyticsEventsAggregator<object>(new QuickCompareDataProvider(_quickCompareValueSaver), eventAggregator);
            
            // Called only after both aggregators are assigned above, because it registers events
            // on them.
            RegisterEventsToSendAggregatedAnalytics();
            
            // ToList creates every button once here, so later lookups return these same instances,
            // which the reference check in ChangeTabCommandExecute relies on.
            _tabButtons = deserializer.GetButtonsInfo().Select(x => x.Create()).ToList();
            _currentTabButton = _tabButtons.FirstOrDefault();
        }
        
        protected override List<ITabButton<IEditTabViewModel>> GetTabButtons()
        {
            return _tabButtons;
        }
        
        public override void OnNavigateTo()
        {
            base.OnNavigateTo();
            // Every navigation back to this view resets the tracked tab to the first button.
            _currentTabButton = _tabButtons.FirstOrDefault();
        }
        
        public virtual void Init()
        {
            SetFirstTab();
        }
        
        /// <summary>
        /// Only updates the tracked button and does not call the base tab change, so a later
        /// ChangeTabCommandExecute with the Edits button is skipped by the reference check.
        /// </summary>
        public void SetCustomTab()
        {
            _currentTabButton = EditsButton;
        }

        /// <summary>
        /// Two-type registrations pass the event together with its payload type, such as
        /// CurrentLayerChanged with ILayer.
        /// </summary>
        private void RegisterEventsToSendAggregatedAnalytics()
        {
            _analyticsEventsAggregator.RegisterEvent<Common.Core.Events.DocumentEvents.DocumentUnloaded>();
            _analyticsEventsAggregator.RegisterEvent<Common.Core.Events.DocumentEvents.FilterValueChanged>();

            _analyticsEventsAggregator.RegisterEvent<Common.Infrastructure.Events.FiltersCommandEvents.FilterResetChanged>();

            _analyticsEventsAggregator.RegisterEvent<Common.Core.Events.DocumentEvents.CurrentLayerChanged,
                Common.Core.Interfaces.ILayer>();

            _analyticsEventsAggregator.RegisterEvent<DAM.Core.DAMEvents.SelectedNodeModelChanged,
                DAM.Core.Models.Nodes.CatalogNodeModel>();

            _analyticsEventsAggregator.RegisterEvent<Common.Infrastructure.Events.ExportEvents.ExportStarted>();
            _analyticsEventsAggregator.RegisterEvent<Common.Infrastructure.Events.CloseAppEvent>();

            _analyticsQuickCompareEventsAggregator.RegisterEvent<Common.Core.Events.DocumentEvents.DocumentUnloaded>();
            
            _analyticsQuickCompareEventsAggregator.RegisterEvent<Common.Core.Events.DocumentEvents.FilterValueChanged>();
            _analyticsQuickCompareEventsAggregator.RegisterEvent<Common.Infrastructure.Events.FiltersCommandEvents.FilterEnabledChanged>();
            _analyticsQuickCompareEventsAggregator.RegisterEvent<Common.Infrastructure.Events.FiltersCommandEvents.FilterResetChanged>();

            _analyticsQuickCompareEventsAggregator.RegisterEvent<Common.Core.Events.DocumentEvents.CurrentLayerChanged,
                Common.Core.Interfaces.ILayer>();

            _analyticsQuickCompareEventsAggregator.RegisterEvent<DAM.Core.DAMEvents.SelectedNodeModelChanged,
                DAM.Core.Models.Nodes.CatalogNodeModel>();

            _analyticsQuickCompareEventsAggregator.RegisterEvent<Common.Infrastructure.Events.ExportEvents.ExportStarted>();
            _analyticsQuickCompareEventsAggregator.RegisterEvent<Common.Infrastructure.Events.CloseAppEvent>();
        }
        
        protected override void ChangeTabCommandExecute(ITabButton<IEditTabViewModel> button)
        {
            // Choosing the tab that is already current does nothing, so brush mode stays on and
            // the base change does not run again.
            if (!ReferenceEquals(_currentTabButton, button))
            {
                base.ChangeTabCommandExecute(button);
                // Leaving the current tab also leaves brush mode; the returned task is not
                // awaited, so the next line runs without waiting for it to finish.
                NavigationManager.Instance.ExitBrushModeAsync();
                _currentTabButton = button;
            }
        }
        
        protected ITabButton<IEditTabViewModel> GetButton(Common.Core.Enums.ButtonType buttonType)
        {
            // Single throws when no tab or more than one tab has the given ButtonType.
            return TabButtons.Single(x => x.GetTab().Type == buttonType);
        }

        protected void SetViewInRightPanel(NavigationToViewRightPanelEnum mode)
        {
            _rightPanelNavigationModel.SetView(mode);
        }
    }
}
