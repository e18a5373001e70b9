using Common.Infrastructure.Enums;
using Common.Web.Helpers;
using Host;
using Luminar.RightPanel.ViewModels.TabButtons;
using Xunit;

// The analytics stand-in keeps what was sent in one static list.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RightPanel.Tests
{
    /// <summary>
    /// The panel on the host stand-in with an image open and the frame initialised.
    /// </summary>
    public abstract class PanelTestBase
    {
        protected readonly PanelHost Host = new PanelHost();
        protected readonly Layer Background = new Layer("Background", FilterType.Light, FilterType.Color, FilterType.Portrait);
        protected readonly Layer Empty = new Layer("Empty");

        protected PanelTestBase()
        {
            Host.Storage.Open(new Composer(Background, Empty));
            Host.Frame.Init();
            Analytics.Sent.Clear();
        }

        protected EditsTabButtonViewModel EditsButton => (EditsTabButtonViewModel)Host.Frame.EditsButton;

        protected ToolsTabButtonViewModel ToolsButton => (ToolsTabButtonViewModel)Host.Frame.ToolsButton;

        protected void OpenEdits() => Host.Frame.ChangeTabCommand.Execute(EditsButton);

        protected void OpenTools() => Host.Frame.ChangeTabCommand.Execute(ToolsButton);

        protected string CurrentEditId => Host.Storage.Composer.CurrentLayer.GetCurrentEdit().Id;
    }
}
