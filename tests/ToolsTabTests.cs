/*
 * Checks the tools tab against the base fixture, whose current layer carries three filter types
 * while the Empty layer carries none, then asserts highlight, collapse and analytics effects after
 * layer and tab changes.
 */
using System.Linq;
using System.Threading.Tasks;
using Common.Infrastructure.Enums;
using Common.Infrastructure.Logics.Special;
using Common.Web.Helpers;
using Host;
using Xunit;

namespace RightPanel.Tests
{
    public class ToolsTabTests : PanelTestBase
    {
        /// <summary>
        /// Searches tools across every group; Single throws unless exactly one tool has the name.
        /// </summary>
        private Tool Tool(string name) => Host.ToolsTab.FilterGroups.SelectMany(x => x.Filters).Cast<FilterView>().Single(x => x.Tool.Name == name).Tool;

        [Fact]
        public void ToolsAreBuiltForTheLayerWithIconColoursByPositionAndTheTabIsHighlightedWhileAToolIs()
        {
            var essentials = Host.ToolsTab.FilterGroups[0].Filters;

            Assert.Equal(new[] { "#FF0000", "#800080", "#0000FF" }, essentials.Select(x => x.IconColor));
            Assert.True(Tool("Light").IsHighlighted && !Tool("Crop").IsHighlighted);
            Assert.True(Host.ToolsTab.IsHighlighted && ToolsButton.IsHighlighted);

            // Empty has no filter types, so nothing is left to highlight.
            Host.Storage.SelectLayer(Empty);

            Assert.False(Host.ToolsTab.IsHighlighted || ToolsButton.IsHighlighted);
        }

        [Fact]
        public async Task NavigatingToAModeExpandsItsToolAndALayerChangeCollapsesIt()
        {
            await Host.ToolsTab.OnNavigateToModuleAsync(NavigationToViewEnum.Crop);
            var crop = Tool("Crop");
            Assert.False(crop.IsCollapsed);
            Assert.True(Tool("Light").IsCollapsed);

            // crop is held from before the switch to confirm that same instance collapses.
            Host.Storage.SelectLayer(Empty);

            Assert.True(crop.IsCollapsed);
        }

        [Fact]
        public async Task ATabButtonClickCollapsesTheLastExpandedToolAndSendsItsEvent()
        {
            await Host.ToolsTab.OnNavigateToModuleAsync(NavigationToViewEnum.Crop);
            var crop = Tool("Crop");

            OpenEdits();
            OpenTools();

            Assert.True(crop.IsCollapsed);
            Assert.Equal(3, EditsButton.EditsCount);
            // Events are flattened into event/value pairs; Sent was cleared in the base
            // constructor, so only these two clicks show.
            Assert.Equal(new object[] { AnalyticsEventsEnum.Edits, 3, AnalyticsEventsEnum.Tools, null },
                Analytics.Sent.SelectMany(x => new[] { x.Event, x.Value }));
        }
    }
}
