/*
 * Base for tab button view models, which hold their tab and pass checked changes on to it.
 */
using Common.MVVM;

namespace Luminar.Filters.Tabs.Buttons
{
    public abstract class TabButtonViewModel<T> : ObservableItem, ITabButton<T>
    {
        private bool _isChecked;

        public T TabViewModel { get; }

        public bool IsChecked
        {
            get => _isChecked;
            set
            {
                // SetTabIsChecked runs only when the value really changes, so setting the same
                // state twice does not notify the tab again.
                if (SetProperty(ref _isChecked, value))
                {
                    SetTabIsChecked(value);
                }
            }
        }

        protected TabButtonViewModel(T tab)
        {
            TabViewModel = tab;
        }

        public T GetTab()
        {
            return TabViewModel;
        }

        public virtual void Click()
        {
        }

        public abstract void SetHighlight();

        protected abstract void SetTabIsChecked(bool value);
    }
}
