/*
 * The kinds of analytics events; each provider reports under one of them.
 */
namespace Common.Infrastructure.Logics.Special
{
    public enum AnalyticsEventsEnum
    {
        Edits,
        Tools,
        FilterButtonClicked,
        FilterValues,
        QuickCompare
    }
}
