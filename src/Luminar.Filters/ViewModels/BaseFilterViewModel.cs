/*
 * Base of tools that hand out their filter model through GetModel; the mode passes unchanged to
 * InstrumentViewModel.
 */
using Common.Infrastructure.Enums;
using Luminar.Filters.Interfaces;

namespace Luminar.Filters.ViewModels
{
    public abstract class BaseFilterViewModel : InstrumentViewModel
    {
        protected BaseFilterViewModel(NavigationToViewEnum mode)
            : base(mode)
        {
        }

        public abstract IFilterModel GetModel();
    }
}
