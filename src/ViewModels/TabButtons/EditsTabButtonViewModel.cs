/*
 * Backs the Edits tab button, mirroring the tab view model's highlight state and edit count
 * through events it subscribes to in the constructor. Clicking first collapses the last expanded
 * instrument, then reports an Edits analytics event carrying the current count.
 */
using Common.Core.Interfaces.Instruments;
using Common.Web.Helpers;
using Luminar.Filters.Tabs.Buttons;
using Luminar.RightPanel.ViewModels.Tabs;

namespace Luminar.RightPanel.ViewModels.TabButtons
{
    public class EditsTabButtonViewModel : TabButtonViewModel<EditsTabViewModel>
    {
        private bool _isHighlighted;
        private int _editsCount;
        private readonly IInstrumentCollapser _instrumentCollapser;

        public bool IsHighlighted
        {
            get => _isHighlighted;
            protected set => SetProperty(ref _isHighlighted, value);
        }

        public int EditsCount
        {
            get => _editsCount;
            private set => SetProperty(ref _editsCount, value);
        }

        public EditsTabButtonViewModel(EditsTabViewModel tabViewModel, IInstrumentCollapser instrumentCollapser)
            : base(tabViewModel)
        {
            // These handlers keep IsHighlighted and EditsCount in step with the tab; until either
            // event fires, both stay at their defaults, false and 0.
            tabViewModel.HighlightChanged += SetHighlight;
            tabViewModel.EditsChanged += OnEditsChanged;
            _instrumentCollapser = instrumentCollapser;
        }

        private void OnEditsChanged(int editsCount)
        {
            EditsCount = editsCount;
        }

        protected override void SetTabIsChecked(bool value) => TabViewModel.IsSelected = value;

        public override void SetHighlight() => IsHighlighted = TabViewModel.IsHighlighted;

        public override void Click()
        {
            _instrumentCollapser.FastCollapseLastExpanded();
            SendTabButtonSelectedAnalytics();
        }

        private void SendTabButtonSelectedAnalytics()
        {
            // EditsCount is the value last pushed by the EditsChanged event, not a fresh query of
            // the tab.
            Analytics.Send(Common.Infrastructure.Logics.Special.AnalyticsEventsEnum.Edits, EditsCount);
        }
    }
}
