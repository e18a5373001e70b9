/*
 * Switches the right panel among the Edit, Presets and Info views.
 */
using Common.Infrastructure.Enums;

namespace Luminar.Filters.Models
{
    public interface IRightPanelNavigationModel
    {
        void SetView(NavigationToViewRightPanelEnum view);
    }
}
