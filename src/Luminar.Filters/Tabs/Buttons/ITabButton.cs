/*
 * A tab button: checked state, its tab, click and highlight.
 */
namespace Luminar.Filters.Tabs.Buttons
{
    public interface ITabButton<out T>
    {
        bool IsChecked { get; set; }

        T GetTab();

        void Click();

        void SetHighlight();
    }
}
