/*
 * Identifies a tab, read through IEditTabViewModel.Type: Tools or Edits.
 */
namespace Common.Core.Enums
{
    public enum ButtonType
    {
        Tools,
        Edits
    }
}
