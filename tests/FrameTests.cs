/*
 * Checks the edit frame built by a PanelHost. The tests cover switching tabs through its buttons,
 * the custom-tab mode that holds off switching until OnNavigateTo, and the analytics the frame
 * sends from its two value savers when aggregator events are published. Results are read in order
 * from the static Analytics.Sent list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Core.Events.DocumentEvents;
using Common.Infrastructure.Events.FiltersCommandEvents;
using Common.Infrastructure.Logics.Special;
using Common.Web.Helpers;
using Luminar.DAM.Core.DAMEvents;
using Luminar.DAM.Core.Models.Nodes;
using Luminar.Filters.Models;
using Xunit;

namespace RightPanel.Tests
{
    public class FrameTests : PanelTestBase
    {
        [Fact]
        public void SwitchingToEditsShowsItsTabClicksItsButtonAndLeavesBrushMode()
        {
            // Brush mode is turned on first so the test can show that opening Edits turns it off.
            NavigationManager.Instance.IsBrushMode = true;

            OpenEdits();

            Assert.Same(Host.EditsTab, Host.Navigator.Current);
            Assert.True(EditsButton.IsChecked && Host.EditsTab.IsSelected);
            Assert.False(ToolsButton.IsChecked || Host.ToolsTab.IsSelected);
            Assert.False(NavigationManager.Instance.IsBrushMode);
            Assert.Equal<(Enum, object)>((AnalyticsEventsEnum.Edits, 3), Assert.Single(Analytics.Sent));

            // Opening the tab already shown sends no second analytics event.
            OpenEdits();
            Assert.Single(Analytics.Sent);
        }

        [Fact]
        public void SetCustomTabIgnoresEditsUntilTheFrameIsNavigatedTo()
        {
            // In custom-tab mode, OpenEdits leaves the navigator on Tools until OnNavigateTo is
            // called.
            Host.Frame.SetCustomTab();
            OpenEdits();
            Assert.Same(Host.ToolsTab, Host.Navigator.Current);

            Host.Frame.OnNavigateTo();
            OpenEdits();
            Assert.Same(Host.EditsTab, Host.Navigator.Current);
        }

        [Fact]
        public void ATriggerEventSendsWhatEachAggregatorGathered()
        {
            // The same filter and effect are saved twice, and only the later value, 0.4, is sent.
            Host.FilterValues.SaveValue("Light", "Exposure", "0.1");
            Host.FilterValues.SaveValue("Light", "Exposure", "0.4");
            Host.QuickCompareValues.SaveValue(true);

            Host.Events.GetEvent<DocumentUnloaded>().Publish();

            // A FilterValues send carries the filter name with a dictionary of effect names to
            // values.
            var (filterName, values) = ((string, Dictionary<string, string>))Analytics.Sent[0].Value;
            Assert.Equal(new Enum[] { AnalyticsEventsEnum.FilterValues, AnalyticsEventsEnum.QuickCompare }, Analytics.Sent.Select(x => x.Event));
            Assert.Equal("Light", filterName);
            Assert.Equal("0.4", Assert.Single(values).Value);
            Assert.Equal(true, Analytics.Sent[1].Value);

            Analytics.Sent.Clear();
            // Nothing gathered is left after a send, so publishing again sends nothing.
            Host.Events.GetEvent<DocumentUnloaded>().Publish();
            Assert.Empty(Analytics.Sent);

            Host.QuickCompareValues.SaveValue(false);
            // SelectedNodeModelChanged also triggers a send; only the quick-compare value was
            // gathered, so only it is sent.
            Host.Events.GetEvent<SelectedNodeModelChanged>().Publish(new CatalogNodeModel());
            Assert.Equal<(Enum, object)>((AnalyticsEventsEnum.QuickCompare, false), Assert.Single(Analytics.Sent));
        }

        [Fact]
        public void FilterEnabledChangedReachesOnlyTheQuickCompareAggregator()
        {
            Host.FilterValues.SaveValue("Light", "Exposure", "0.4");
            Host.QuickCompareValues.SaveValue(false);

            // FilterValues still holds a value, yet this event sends only the quick-compare one.
            Host.Events.GetEvent<FilterEnabledChanged>().Publish();

            Assert.Equal<(Enum, object)>((AnalyticsEventsEnum.QuickCompare, false), Assert.Single(Analytics.Sent));
        }
    }
}
