/*
 * Keeps a panel tool's collapsed state, which starts collapsed and changes only through
 * ExpandAsync and CollapseAsync. Both methods finish at once. CollapsedChanged gives true just
 * before an expand and false once the state has changed. A handler that runs on true therefore
 * still sees this tool collapsed and can collapse another tool first.
 */
using System;
using System.Threading.Tasks;
using Common.Infrastructure.Enums;
using Common.MVVM;
using Luminar.DAM.Infrastructure.ViewModels.Instruments;

namespace Luminar.Filters.ViewModels
{
    /// <summary>
    /// A tool of the panel; expanding or collapsing one that is already so raises nothing.
    /// </summary>
    public class InstrumentViewModel : ObservableItem, IInstrument
    {
        private bool _isCollapsed = true;
        private bool _isHighlighted;

        public NavigationToViewEnum Mode { get; }

        public bool IsCollapsed
        {
            get => _isCollapsed;
            // The setter is private, so outside code can change the state only through the two
            // methods, which raise the events.
            private set => SetProperty(ref _isCollapsed, value);
        }

        public bool IsHighlighted
        {
            get => _isHighlighted;
            set => SetProperty(ref _isHighlighted, value);
        }

        public event Action<bool> CollapsedChanged;

        public InstrumentViewModel(NavigationToViewEnum mode)
        {
            Mode = mode;
        }

        public Task ExpandAsync()
        {
            if (IsCollapsed)
            {
                // This is raised before the state changes. Handlers such as a collapser's can act
                // on the coming expand, for example by collapsing the previously expanded tool.
                CollapsedChanged?.Invoke(true);
                IsCollapsed = false;
                CollapsedChanged?.Invoke(false);
            }
            return Task.CompletedTask;
        }

        public Task CollapseAsync(bool isFast)
        {
            if (!IsCollapsed)
            {
                IsCollapsed = true;
                // A collapse raises only false, never true, so handlers that act only on true
                // ignore it.
                CollapsedChanged?.Invoke(false);
            }
            return Task.CompletedTask;
        }
    }
}
