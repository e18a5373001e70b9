/*
 * Analytics providers that hand out, and empty, what the filter-value and quick-compare savers
 * gathered, each tagged with its event type.
 */
using System.Collections.Generic;
using Common.Infrastructure.Logics.Special;

namespace Common.Infrastructure.Logics
{
    public class FilterValuesProvider : IAnalyticsDataProvider<(string, Dictionary<string, string>)?>
    {
        private readonly FilterValuesSaver _saver;

        public AnalyticsEventsEnum EventType => AnalyticsEventsEnum.FilterValues;

        public FilterValuesProvider(FilterValuesSaver saver)
        {
            _saver = saver;
        }

        /// <summary>
        /// Null when no filter value was saved since the last call; the aggregator then sends
        /// nothing.
        /// </summary>
        public (string, Dictionary<string, string>)? GetData() => _saver.TakeValues();
    }

    public class QuickCompareDataProvider : IAnalyticsDataProvider<object>
    {
        private readonly QuickCompareValueSaver _saver;

        public AnalyticsEventsEnum EventType => AnalyticsEventsEnum.QuickCompare;

        public QuickCompareDataProvider(QuickCompareValueSaver saver)
        {
            _saver = saver;
        }

        public object GetData() => _saver.TakeValue();
    }
}
