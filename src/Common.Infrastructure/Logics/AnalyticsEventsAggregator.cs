using Common.Infrastructure.Logics.Special;
using Common.Web.Helpers;
using Prism.Events;

namespace Common.Infrastructure.Logics
{
    public interface IAnalyticsDataProvider<out T>
    {
        AnalyticsEventsEnum EventType { get; }

        /// <summary>
        /// What was gathered since the last call; null when nothing was.
        /// </summary>
        T GetData();
    }

    /// <summary>
    /// On every registered event, sends what its provider gathered since the last report.
    /// </summary>
    public class AnalyticsEventsAggregator<T>
    {
        private readonly IAnalyticsDataProvider<T> _provider;
        private readonly IEventAggregator _eventAggregator;

        public AnalyticsEventsAggregator(IAnalyticsDataProvider<T> provider, IEventAggregator eventAggregator)
        {
            _provider = provider;
            _eventAggregator = eventAggregator;
        }

        public void RegisterEvent<TEvent>() where TEvent : PubSubEvent, new()
        {
            _eventAggregator.GetEvent<TEvent>().Subscribe(SendAggregatedData);
        }

        public void RegisterEvent<TEvent, TPayload>() where TEvent : PubSubEvent<TPayload>, new()
        {
            _eventAggregator.GetEvent<TEvent>().Subscribe(_ => SendAggregatedData());
        }

        private void SendAggregatedData()
        {
            T data = _provider.GetData();
            if (data != null)
            {
                Analytics.Send(_provider.EventType, data);
            }
        }
    }
}
