/*
 * Coordinates a set of tab buttons so that one is open at a time. Opening a tab unchecks and
 * leaves the previous one, checks the new one, shows its tab through the navigator and then calls
 * its OnNavigateTo. Layer changes from the composer storage are queued on the dispatcher and
 * passed to every tab. Subclasses supply the buttons through GetTabButtons.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Infrastructure.ApplicationEnvironment;
using Common.Infrastructure.Events.EventArgs;
using Common.Infrastructure.ImageProcessing;
using Common.MVVM;
using Luminar.Core.Storages;
using Luminar.Filters.Tabs.Buttons;
using Luminar.Filters.Tabs.Content.Interfaces;
using Prism.Commands;

namespace Luminar.Filters.Tabs
{
    /// <summary>
    /// A frame of tabs: one tab button is open at a time and its tab is shown by the navigator.
    /// </summary>
    public abstract class TabbedFrameViewModel<T> : ObservableItem where T : ITabViewModel
    {
        private readonly IDispatcher _dispatcher;
        private readonly ITabNavigator<T> _tabNavigator;
        /// <summary>
        /// Null until the first tab opens; OpenTab uses it to leave the previous tab.
        /// </summary>
        private ITabButton<T> _openTabButton;
        private DelegateCommand<ITabButton<T>> _changeTabCommand;

        /// <summary>
        /// Asked of GetTabButtons each time, since a subclass fills its buttons after this
        /// constructor.
        /// </summary>
        public IEnumerable<ITabButton<T>> TabButtons => GetTabButtons();

        /// <summary>
        /// Created on first access and reused after that.
        /// </summary>
        public DelegateCommand<ITabButton<T>> ChangeTabCommand => _changeTabCommand ?? (_changeTabCommand = new DelegateCommand<ITabButton<T>>(ChangeTabCommandExecute));

        protected TabbedFrameViewModel(IDispatcher dispatcher, LuminarStorage luminarStorage,
            ITabNavigator<T> tabNavigator, IImageComposerStorage composerStorage)
        {
            _dispatcher = dispatcher;
            _tabNavigator = tabNavigator;
            composerStorage.CurrentLayerChanged += OnCurrentLayerChanged;
        }

        protected abstract List<ITabButton<T>> GetTabButtons();

        public virtual void OnNavigateTo()
        {
            SetFirstTab();
        }

        protected void SetFirstTab()
        {
            // With no buttons nothing opens, and the frame keeps no open tab.
            ITabButton<T> firstButton = TabButtons.FirstOrDefault();
            if (firstButton != null)
            {
                OpenTab(firstButton);
            }
        }

        protected virtual void ChangeTabCommandExecute(ITabButton<T> button)
        {
            OpenTab(button);
            // Click runs after the tab is opened, so a button's click finds its tab already shown
            // and checked.
            button.Click();
        }

        private void OpenTab(ITabButton<T> button)
        {
            // Choosing the button that is already open leaves its tab and opens it again,
            // unchecking it and then checking it.
            if (_openTabButton != null)
            {
                _openTabButton.IsChecked = false;
                _openTabButton.GetTab().OnNavigateFrom();
            }

            _openTabButton = button;
            button.IsChecked = true;
            _tabNavigator.NavigateTo(button.GetTab());
            button.GetTab().OnNavigateTo();
        }

        private void OnCurrentLayerChanged(CurrentLayerChangedEventArgs e)
        {
            // Runs later through the dispatcher instead of inside the event; a null current layer
            // passes a null LayerInfo to every tab.
            _dispatcher.BeginInvoke(() =>
            {
                foreach (ITabButton<T> button in TabButtons)
                {
                    button.GetTab().SetCurrentLayer(e.CurrentLayer?.LayerInfo);
                }
            });
        }
    }
}
