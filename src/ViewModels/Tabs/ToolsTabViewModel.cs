/*
 * Presents the tool panel as groups of filters and forwards layer and navigation changes to each
 * group. The highlight state is derived on each read from every filter's instrument across all
 * groups. On a layer change, the first open instrument is collapsed before the base handling runs.
 */
using System.Collections.Generic;
using Common.Core.Enums;
using Common.Infrastructure.Common.Collections;
using Common.Infrastructure.Common.Extensions;
using Common.Infrastructure.Enums;
using Common.Infrastructure.ImageProcessing;
using Common.Infrastructure.ImageProcessing.Layers;
using Luminar.DAM.Infrastructure.ViewModels.Instruments;
using Luminar.Filters.Interfaces;
using Luminar.RightPanel.ViewModels.TabsContent;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Common.Infrastructure.Events.EventArgs;

namespace Luminar.RightPanel.ViewModels.Tabs
{
	[DebuggerDisplay("Type = {Type}")]
	public class ToolsTabViewModel : BaseEditTabViewModel
	{
		/// <summary>
		/// This value is computed on read, so OnHighlightChanged is raised after a layer change to
		/// refresh it.
		/// </summary>
		public override bool IsHighlighted => GetItemsData().Any(x => x.IsHighlighted);

		public virtual SortedObservableCollection<FiltersGroupViewModel> FilterGroups { get; } = new RangeObservableCollection<FiltersGroupViewModel>(null);

		public ToolsTabViewModel(IImageComposerStorage composerStorage, string name)
			: base(composerStorage, name, ButtonType.Tools)
		{
		}

		public override void SetCurrentLayer(LayerInfo layerInfo)
		{
			foreach (FiltersGroupViewModel filtersGroupViewModel in FilterGroups)
			{
				filtersGroupViewModel.SetCurrentLayer(layerInfo);
			}

			OnHighlightChanged();
		}

		/// <summary>
		/// Hands the mode on to every group, which expands its tool for it.
		/// </summary>
		public override async Task OnNavigateToModuleAsync(NavigationToViewEnum currentMode)
		{
			// The groups are handled one at a time, in list order.
			foreach (FiltersGroupViewModel filtersGroupViewModel in FilterGroups)
			{
				await filtersGroupViewModel.OnNavigateToModuleAsync(currentMode).FreeContext();
			}
		}

		private IEnumerable<IInstrument> GetItemsData()
		{
			return FilterGroups.SelectMany(x => x.Filters).Select(x => x.Data);
		}

		protected override void OnCurrentLayerChanged(CurrentLayerChangedEventArgs e)
		{
			// The collapse is started and not awaited, so the base handling may run while it is
			// still in progress. Only the first expanded instrument is collapsed.
			GetItemsData().FirstOrDefault(i => !i.IsCollapsed)?.CollapseAsync(true).DontAwait();

			base.OnCurrentLayerChanged(e);
		}
	}
}
