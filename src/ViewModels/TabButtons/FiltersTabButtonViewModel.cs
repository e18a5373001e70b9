/*
 * Abstract base for tab buttons bound to a BaseEditTabViewModel: checking the button selects the
 * tab, and IsHighlighted copies the tab's highlight whenever its HighlightChanged event fires.
 */
using Luminar.Filters.Tabs.Buttons;
using Luminar.RightPanel.ViewModels.Tabs;

namespace Luminar.RightPanel.ViewModels.TabButtons
{
    public abstract class FiltersTabButtonViewModel : TabButtonViewModel<BaseEditTabViewModel>
    {
        private bool _isHighlighted;

        public bool IsHighlighted
        {
            get => _isHighlighted;
            protected set => SetProperty(ref _isHighlighted, value);
        }

        protected FiltersTabButtonViewModel(BaseEditTabViewModel tabViewModel)
            : base(tabViewModel)
        {
            // Subscribing here means derived classes need no extra wiring to track the highlight.
            tabViewModel.HighlightChanged += SetHighlight;
        }

        protected override void SetTabIsChecked(bool value) => TabViewModel.IsSelected = value;

        public override void SetHighlight() => IsHighlighted = TabViewModel.IsHighlighted;
    }
}
