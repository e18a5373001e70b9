/*
 * Backs the Tools tab button, copying the tab view model's highlight flag on each HighlightChanged
 * event and mapping the button's checked state to the tab's IsSelected. A click collapses the last
 * expanded instrument and then sends a Tools analytics event.
 */
using Common.Core.Interfaces.Instruments;
using Common.Infrastructure.Logics.Special;
using Common.Web.Helpers;
using Luminar.Filters.Tabs.Buttons;
using Luminar.RightPanel.ViewModels.Tabs;

namespace Luminar.RightPanel.ViewModels.TabButtons
{
    public class ToolsTabButtonViewModel : TabButtonViewModel<ToolsTabViewModel>
    {
        private bool _isHighlighted;
        private readonly IInstrumentCollapser _instrumentCollapser;

        public bool IsHighlighted
        {
            get => _isHighlighted;
            protected set => SetProperty(ref _isHighlighted, value);
        }

        public ToolsTabButtonViewModel(ToolsTabViewModel tabViewModel, IInstrumentCollapser instrumentCollapser)
            : base(tabViewModel)
        {
            tabViewModel.HighlightChanged += SetHighlight;
            _instrumentCollapser = instrumentCollapser;
        }

        /// <summary>
        /// Checking or unchecking the button writes straight through to the tab's selection.
        /// </summary>
        protected override void SetTabIsChecked(bool value) => TabViewModel.IsSelected = value;

        public override void SetHighlight() => IsHighlighted = TabViewModel.IsHighlighted;

        public override void Click()
        {
            _instrumentCollapser.FastCollapseLastExpanded();
            SendTabButtonSelectedAnalytics();
        }

        private static void SendTabButtonSelectedAnalytics()
        {
            // Unlike the Edits button, no count is attached, so the event payload is null.
            Analytics.Send(AnalyticsEventsEnum.Tools, null);
        }
    }
}
