/*
 * The right panel's edit frame. It passes all nine services it is given, in the same order, to
 * DevelopViewModelBase and adds nothing of its own. All its behaviour, including tab switching and
 * analytics sends, therefore comes from the base.
 */
using Common.Infrastructure.ApplicationEnvironment;
using Common.Infrastructure.ImageProcessing;
using Common.Infrastructure.Logics;
using Luminar.Core.Storages;
using Luminar.Filters.Interfaces;
using Luminar.Filters.Models;
using Luminar.Filters.Tabs;
using Prism.Events;

namespace Luminar.RightPanel.ViewModels
{
    /// <summary>
    /// The right panel's edit frame that the host creates.
    /// </summary>
    public class DevelopViewModel : DevelopViewModelBase
    {
        /// <summary>
        /// The two savers gather the values that FrameTests see sent to analytics when
        /// DocumentUnloaded and the other events are published.
        /// </summary>
        public DevelopViewModel(IDispatcher uiDispatcher, LuminarStorage luminarStorage,
            FilterValuesSaver filterValuesSaver, QuickCompareValueSaver quickCompareValueSaver,
            IEventAggregator eventAggregator, IRightPanelNavigationModel rightPanelNavigationModel,
            IEditPanelLayoutDeserializer deserializer, ITabNavigator<IEditTabViewModel> tabNavigator,
            IImageComposerStorage composerStorage)
            : base(uiDispatcher, luminarStorage, filterValuesSaver, quickCompareValueSaver, eventAggregator,
                rightPanelNavigationModel, deserializer, tabNavigator, composerStorage)
        {
        }
    }
}
