/*
 * Enumerations of filter types, tool modes and right-panel views shared across the panel code;
 * FilterType also keys the DTO factory and edit steps.
 */
namespace Common.Infrastructure.Enums
{
    public enum FilterType
    {
        RawDevelopment,
        Light,
        Color,
        Portrait,
        FaceLight,
        Crop,
        Mask
    }

    /// <summary>
    /// The tool modes.
    /// </summary>
    public enum NavigationToViewEnum
    {
        Default,
        Crop,
        Portrait
    }

    public enum NavigationToViewRightPanelEnum
    {
        Edit,
        Presets,
        Info
    }
}
