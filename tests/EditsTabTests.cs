/*
 * Drives the Edits tab through a PanelHost and checks it by the Steps string. That string writes
 * each shown view as its tool name, with "-" when the step is inactive and "*" when it is
 * highlighted, newest edit first. Edit ids come from Host.Layer, which numbers a layer's edits in
 * order from .0 for the RawDevelopment step. Background.1, .2 and .3 are therefore Light, Color
 * and Portrait.
 */
using System.Linq;
using Common.Core.Enums;
using Common.Infrastructure.Enums;
using Common.Infrastructure.Logics.Special;
using Common.Web.Helpers;
using Host;
using Xunit;

namespace RightPanel.Tests
{
    public class EditsTabTests : PanelTestBase
    {
        private FilterView Step(int index) => (FilterView)Host.EditsTab.Filters[index];

        private string Steps => string.Join(" ", Host.EditsTab.Filters.Cast<FilterView>()
            .Select(x => x.Tool.Name + (x.IsActive ? "" : "-") + (x.IsHighlighted ? "*" : "")));

        [Fact]
        public void OpeningListsTheVisibleEditsNewestFirstAndAnOlderCurrentStepDeactivatesTheNewerOnes()
        {
            OpenEdits();
            Assert.Equal("Portrait Color Light", Steps);

            // Step(2) is Light, the oldest visible edit. Expanding its tool runs the handler that
            // FiltersFactory attached, which makes that edit current, so the newer Color and
            // Portrait turn inactive.
            Step(2).Data.ExpandAsync();
            Assert.Equal("Portrait- Color- Light", Steps);
            Assert.Equal("Background.1", CurrentEditId);

            // While Portrait is hovered, both inactive steps gain "*"; they lose it when the hover
            // ends.
            Step(0).Hover(true);
            Assert.Equal("Portrait-* Color-* Light", Steps);
            Step(0).Hover(false);
            Assert.Equal("Portrait- Color- Light", Steps);
        }

        [Fact]
        public void RemovingAnEditRebuildsTheShownListOnceAndTheHiddenListNotAtAll()
        {
            OpenEdits();
            int reports = 0;
            Host.EditsTab.EditsChanged += _ => reports++;

            // Index 0 of GetEdits is the hidden RawDevelopment step, so ElementAt(1) is Light.
            Background.RemoveEdit(Background.GetEdits().ElementAt(1));

            Assert.Equal("Portrait Color", Steps);
            Assert.Equal(1, reports);

            OpenTools();
            // With Tools shown, ElementAt(1) is now Color. The tab keeps no list, yet the button's
            // count still follows the layer: one edit, Portrait, is left.
            Background.RemoveEdit(Background.GetEdits().ElementAt(1));
            Assert.Empty(Host.EditsTab.Filters);
            Assert.Equal(1, EditsButton.EditsCount);

            OpenEdits();
            Assert.Equal("Portrait", Steps);
        }

        [Fact]
        public void LeavingMakesTheNewestEditCurrentAgain()
        {
            OpenEdits();
            Step(2).Data.ExpandAsync();

            OpenTools();

            // Background.3 is Portrait, the newest edit, even though Light was made current before
            // leaving.
            Assert.Equal("Background.3", CurrentEditId);
            Assert.Empty(Host.EditsTab.Filters);
        }

        [Fact]
        public void DiscardEditsDeactivatesEveryStepAndTheDiscardedLayerIsNotFastForwarded()
        {
            OpenEdits();
            // Clearing first makes the single-send check below count only what the discard sends.
            Analytics.Sent.Clear();

            Host.EditsTab.RemoveEditsCommand.Execute(null);

            Assert.Equal("Portrait- Color- Light-", Steps);
            Assert.False(Host.EditsTab.HasAnyActiveEdits);
            Assert.True(Step(0).Tool.IsCollapsed);
            Assert.Equal(AnalyticsEventsEnum.FilterButtonClicked, Assert.Single(Analytics.Sent).Event);
            OpenTools();
            // Background.0 is the RawDevelopment step, the one Composer.ResetLayer makes current.
            // A fast-forward to the newest edit would give Background.3 instead.
            Assert.Equal("Background.0", CurrentEditId);
        }

        [Fact]
        public void CloseHintHidesTheHint()
        {
            Host.EditsTab.CloseHintCommand.Execute(null);

            Assert.False(Host.EditsTab.IsHintVisible);
            Assert.False(Host.Settings.VisibilitySettings.HistoryHintVisibility);
        }

        [Fact]
        public void ADetectionChangeDecidesAgainWhetherTheStepsAreEnabled()
        {
            OpenEdits();
            var portrait = (ToolModel)Step(0).Tool.GetModel();
            // Portrait's ToolModel needs faces and the composer has detected none, so it starts
            // disabled.
            Assert.False(portrait.IsEnabled);

            Host.Storage.Composer.SetDetection(true);

            // IsEnabled changes only in CheckFilterEnable, so this passes only if the tab calls it
            // again after SetDetection raises DetectionChanged.
            Assert.True(portrait.IsEnabled);
        }

        [Fact]
        public void WithNoEditsOrNoComposerTheTabIsEmpty()
        {
            Host.Storage.SelectLayer(Empty);
            OpenEdits();
            Assert.False(Host.EditsTab.HasAnyEdits);
            Assert.Equal(0, EditsButton.EditsCount);

            OpenTools();
            // Close leaves Storage.Composer null, and opening Edits must still work and show
            // nothing.
            Host.Storage.Close();
            OpenEdits();
            Assert.False(Host.EditsTab.HasAnyEdits);
            // The navigator still reached the Edits tab, though it has no edits to show.
            Assert.Equal(ButtonType.Edits, Host.Navigator.Current.Type);
        }
    }
}
