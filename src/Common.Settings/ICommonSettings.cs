/*
 * A settings contract exposing visibility flags; the history hint starts visible and changes
 * through SetHistoryHintVisibility.
 */
namespace Common.Settings
{
    public interface ICommonSettings
    {
        VisibilitySettings VisibilitySettings { get; }

        void SetHistoryHintVisibility(bool isVisible);
    }

    public class VisibilitySettings
    {
        public bool HistoryHintVisibility { get; set; } = true;
    }
}
