/*
 * Shows the current layer's edit history as a list of filter views, newest first, and keeps which
 * steps are active in step with the composer's current edit. The list is built only while the tab
 * is shown. OnNavigateTo builds it, OnNavigateFrom clears it after fast-forwarding to the last
 * edit, and composer, layer and edit events rebuild or clear it in between. The layer's
 * EditsChanged and EditRemoved handlers are attached per layer through SubscribeToLayerEvents, and
 * are detached on a layer change or when the composer is cleaned. ValidateCurrentEdit maps the
 * composer's current edit onto the reversed list and decides which step to expand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using Common.Core.Enums;
using Common.Core.Interfaces.Instruments;
using Common.Infrastructure.Common.Collections;
using Common.Infrastructure.Common.Extensions;
using Common.Infrastructure.Enums;
using Common.Infrastructure.Extensions;
using Common.Infrastructure.ImageProcessing;
using Common.Infrastructure.ImageProcessing.Composer;
using Common.Infrastructure.ImageProcessing.Layers;
using Common.Infrastructure.ImageProcessing.Layers.Edits;
using Common.Infrastructure.Interfaces.Models;
using Common.Localizer.Helpers;
using Common.Settings;
using Common.Web.Helpers;
using Luminar.Filters.Interfaces;
using Luminar.Filters.ViewModels;
using Prism.Commands;

namespace Luminar.RightPanel.ViewModels.Tabs
{
	public class EditsTabViewModel : BaseEditTabViewModel
	{
		/// <summary>
		/// These three texts are English keys that are passed through Translate each time their
		/// properties are read.
		/// </summary>
		private readonly string _hintText = "Select tool to modify previous step.";
		private readonly string _removeEditsButtonText = "Discard Edits";
		private readonly string _noEditsButtonText = "No Edits";
		
		private readonly IFiltersFactory _filtersFactory;
		private readonly IImageComposerStorage _imageComposerStorage;
		private readonly ICommonSettings _commonSettings;
		private readonly IInstrumentCollapser _instrumentCollapser;
		private readonly Common.Infrastructure.ApplicationEnvironment.IDispatcher _dispatcher;

		private DelegateCommand _closeHintCommand;
		private DelegateCommand _removeEditsCommand;

		private readonly IToolsFiltersTabStateReporter _tabStateReporter;

		/// <summary>
		/// Holds the last filter view seen expanded. It is reset on navigation, and
		/// IsCurrentEditExist compares against it to decide whether the newest step must be
		/// expanded.
		/// </summary>
		private IEditFilterView _lastCurrentFilterView;
		/// <summary>
		/// A one-shot flag, set just before a rebuild so that ValidateCurrentEdit expands the step
		/// matching the current edit; ValidateCurrentEdit clears it once it has run over a
		/// non-empty list.
		/// </summary>
		private bool _shouldExpandCurrentFilter;
		/// <summary>
		/// True between OnNavigateTo and OnNavigateFrom. While it is false, list rebuilds are
		/// skipped and only edit counts are reported.
		/// </summary>
		private bool _isEditsTabMode;

		/// <summary>
		/// Holds one view per visible edit of the current layer, in reverse edit order, so index 0
		/// is the newest step.
		/// </summary>
		public SortedObservableCollection<IEditFilterView> Filters { get; } = new RangeObservableCollection<IEditFilterView>(null);

		public bool IsHintVisible => _commonSettings.VisibilitySettings.HistoryHintVisibility;

		public bool HasAnyEdits => Filters.Any();

		/// <summary>
		/// Both flags are computed from Filters on each read, so they are raised again after every
		/// list or activation change.
		/// </summary>
		public bool HasAnyActiveEdits => Filters.Any(x => x.IsActive);

		public string HintText => _hintText.Translate();

		public string RemoveEditsButtonText => _removeEditsButtonText.Translate();

		public string NoEditsButtonText => _noEditsButtonText.Translate();

		public DelegateCommand CloseHintCommand => _closeHintCommand ?? (_closeHintCommand = new DelegateCommand(CloseHintCommandExecute));

		public DelegateCommand RemoveEditsCommand => _removeEditsCommand ?? (_removeEditsCommand = new DelegateCommand(RemoveEditsCommandExecute));

		/// <summary>
		/// Carries a number of edits: the layer's edit count, the rebuilt list's count, or zero
		/// when the composer is cleaned.
		/// </summary>
		public event Action<int> EditsChanged;

		public EditsTabViewModel(
			string name,
			IFiltersFactory filtersFactory,
			IImageComposerStorage imageComposerStorage,
			ICommonSettings commonSettings,
			IInstrumentCollapser collapser,
			IToolsFiltersTabStateReporter tabStateReporter,
			Common.Infrastructure.ApplicationEnvironment.IDispatcher dispatcher)
			: base(imageComposerStorage, name, ButtonType.Edits)
		{
			_filtersFactory = filtersFactory;
			_imageComposerStorage = imageComposerStorage;
			// These storage handlers are never detached in this class, while the per-composer and
			// per-layer handlers are moved as those objects change.
			_imageComposerStorage.ComposerInit += OnComposerInit;
			_imageComposerStorage.ComposerReinit += OnComposerReinit;
			_imageComposerStorage.ComposerCleaning += OnComposerCleaning;
			_imageComposerStorage.ComposerCleaned += OnComposerCleaned;
			_imageComposerStorage.PresetApplied += OnPresetApplied;
			_commonSettings = commonSettings;
			_instrumentCollapser = collapser;
			_tabStateReporter = tabStateReporter;
			_dispatcher = dispatcher;
		}

		public override void OnNavigateTo()
		{
			// The composer is captured before base.OnNavigateTo runs. Clearing
			// _lastCurrentFilterView makes the first validation schedule the newest step for
			// expansion when no step is open, unless the current edit is raw development.
			IImageComposer composer = _imageComposerStorage.CurrentImageComposer;
			_lastCurrentFilterView = null;

			base.OnNavigateTo();

			if (composer != null)
			{
				// Detaching first keeps a single DetectionChanged handler when the tab is shown
				// repeatedly on the same composer.
				composer.DetectionChanged -= OnComposerDetectionChanged;
				composer.DetectionChanged += OnComposerDetectionChanged;
				InitViewModel();
			}

			RaisePropertyChanged(nameof(HasAnyEdits));
			RaisePropertyChanged(nameof(HasAnyActiveEdits));

			_isEditsTabMode = true;
		}

		public override void OnNavigateFrom()
		{
			// The list is fast-forwarded before it is cleared, so leaving the tab makes every step
			// active and the last edit current again, unless the current edit is raw development.
			CleanFiltersList();

			base.OnNavigateFrom();

			_isEditsTabMode = false;
		}

		private void ReinitList()
		{
			// The rebuild is posted to the dispatcher, and it is skipped entirely while the tab is
			// hidden because OnNavigateTo builds a fresh list anyway.
			if (_isEditsTabMode)
			{
				_dispatcher.BeginInvoke(() =>
				{
					// The composer is read inside the posted action, so the one current when the
					// action runs is used rather than the one current at posting.
					IImageComposer composer = _imageComposerStorage.CurrentImageComposer;
					CleanFiltersList();

					if (composer != null)
					{
						InitViewModel();
					}

					RaisePropertyChanged(nameof(HasAnyEdits));
					RaisePropertyChanged(nameof(HasAnyActiveEdits));
				});
			}
		}

		private void InitViewModel()
		{
			Filters.AddRange(CreateEdits());

			// Each view's collapse change re-runs ValidateCurrentEdit, and its hover drives range
			// highlighting. CleanFiltersList and OnEditRemoved undo both hooks before dropping the
			// views.
			foreach (IEditFilterView editFilterViewModel in Filters)
			{
				editFilterViewModel.Data.CollapsedChanged += ValidateCurrentEdit;
				editFilterViewModel.Hovered += OnEditHovered;
			}

			// Passing false makes the active-range update and the expansion check run now.
			ValidateCurrentEdit(false);

			_tabStateReporter.RaiseEditsTabLoaded();

			UpdateFiltersEnabled();
		}

		/// <summary>
		/// Detaches each view, disposes any data that is IDisposable, optionally fast-forwards, and
		/// then clears. The fast-forward must come before Clear because it activates the views that
		/// are still in the list.
		/// </summary>
		private void CleanFiltersList(bool isFastForward = true)
		{
			foreach (IEditFilterView editFilterViewModel in Filters)
			{
				editFilterViewModel.Data.CollapsedChanged -= ValidateCurrentEdit;
				editFilterViewModel.Hovered -= OnEditHovered;
				(editFilterViewModel.Data as IDisposable)?.Dispose();
			}

			if (isFastForward)
			{
				FastForward();
			}

			Filters.Clear();
		}

		private void OnComposerInit(bool isRaw)
		{
			// InitEdits attaches the new layer's handlers and reports its edit count before the
			// list is rebuilt. DetectionChanged is then moved to the new composer with
			// detach-then-attach, so it is not attached twice.
			InitEdits();
			ReinitList();

			_imageComposerStorage.CurrentImageComposer.DetectionChanged -= OnComposerDetectionChanged;
			_imageComposerStorage.CurrentImageComposer.DetectionChanged += OnComposerDetectionChanged;
		}

		private void OnComposerReinit()
		{
			InitEdits();
			ReinitList();
		}

		/// <summary>
		/// Runs while the composer's current layer is still reachable, so the layer and detection
		/// handlers can be detached from it.
		/// </summary>
		private void OnComposerCleaning(IImageComposer composer)
		{
			if (composer != null)
			{
				if (composer.CurrentLayer != null)
				{
					UnsubscribeFromLayerEvents(composer.CurrentLayer);
				}

				composer.DetectionChanged -= OnComposerDetectionChanged;
			}
		}

		private void OnComposerCleaned()
		{
			// Clears the list without fast-forwarding and reports zero edits. Both steps run later
			// on the dispatcher.
			_dispatcher.BeginInvoke(() =>
			{
				CleanFiltersList(false);
				EditsChanged?.Invoke(0);
			});
		}

		private void OnPresetApplied()
		{
			InitEdits();
		}

		/// <summary>
		/// Attaches the layer handlers and raises EditsChanged, so OnEditsChanged reports the count
		/// even when no edit changed. It does nothing when there is no composer or no layer.
		/// </summary>
		private void InitEdits()
		{
			ILayerModel layer = _imageComposerStorage.CurrentImageComposer?.CurrentLayer;
			if (layer != null)
			{
				SubscribeToLayerEvents(layer);
				layer.RaiseEditsChanged();
			}
		}

		/// <summary>
		/// Returns null when there is no current layer. Reverse puts the newest edit first; for
		/// example, edits A, B, C become views C, B, A, each built with the layer's info.
		/// </summary>
		private IEnumerable<IEditFilterView> CreateEdits()
		{
			ILayerModel currentLayer = _imageComposerStorage.CurrentImageComposer?.CurrentLayer;
			return currentLayer?.GetVisibleEdits().Select(x => _filtersFactory.CreateEdit(x, currentLayer.LayerInfo)).Reverse();
		}

		private void OnEditsChanged(IEnumerable<IEditModel> editModels)
		{
			EditsChanged?.Invoke(editModels.Count());
			RaisePropertyChanged(nameof(HasAnyEdits));
			RaisePropertyChanged(nameof(HasAnyActiveEdits));
		}

		private void OnEditRemoved()
		{
			// In tab mode, the old views are detached and disposed and the list is replaced by a
			// fresh build. The current step is then validated with expansion requested, and only
			// after that are the new views hooked.
			if (!_isEditsTabMode)
			{
				// The list is built when the tab is shown; only the new count is reported.
				_imageComposerStorage.CurrentImageComposer?.CurrentLayer?.RaiseEditsChanged();
				return;
			}

			foreach (IEditFilterView editFilterViewModel in Filters)
			{
				editFilterViewModel.Data.CollapsedChanged -= ValidateCurrentEdit;
				editFilterViewModel.Hovered -= OnEditHovered;
				(editFilterViewModel.Data as IDisposable)?.Dispose();
			}

			Filters.Replace(CreateEdits());

			_shouldExpandCurrentFilter = true;
			ValidateCurrentEdit(false);

			foreach (IEditFilterView editFilterViewModel in Filters)
			{
				editFilterViewModel.Data.CollapsedChanged += ValidateCurrentEdit;
				editFilterViewModel.Hovered += OnEditHovered;
			}

			// Reports the list count, which counts visible edits rather than all of the layer's
			// edits.
			EditsChanged?.Invoke(Filters.Count);

			UpdateFiltersEnabled();

			RaisePropertyChanged(nameof(HasAnyEdits));
			RaisePropertyChanged(nameof(HasAnyActiveEdits));
		}

		private void OnEditHovered(object sender, bool isMouseOver)
		{
			if (isMouseOver)
			{
				IEditFilterView filterViewModel = (IEditFilterView)sender;
				// Hovering a step highlights it and every older step up to, but not including, the
				// first active one; with no active step the range runs to the end of the list.
				int indexIn = Filters.IndexOf(filterViewModel);
				// For example, with five steps and the first active one at index 3, hovering index
				// 1 highlights indices 1 and 2, while hovering index 3 or 4 highlights nothing.
				int indexOut = Filters.IndexOf(Filters.FirstOrDefault(x => x.IsActive));
				if (indexOut == -1)
				{
					indexOut = Filters.Count;
				}
				if (indexIn < indexOut)
				{
					for (int i = indexIn; i < indexOut; i++)
					{
						Filters[i].IsHighlighted = true;
					}
				}
			}
			else
			{
				// Leaving any step clears the highlighting from all of them.
				foreach (IEditFilterView editFilterViewModel in Filters)
				{
					editFilterViewModel.IsHighlighted = false;
				}
			}
		}

		/// <summary>
		/// True when the layer's current edit is the raw development step. In that case,
		/// fast-forwarding and expanding the newest step are both skipped.
		/// </summary>
		private bool IsDiscardedEdits()
		{
			IEditModel lastEdit = _imageComposerStorage.CurrentImageComposer?.CurrentLayer?.GetCurrentEdit();
			if (lastEdit?.FilterType == FilterType.RawDevelopment)
			{
				return true;
			}
			return false;
		}

		private void ExpandFirstFilter()
		{
			if (!IsDiscardedEdits())
			{
				// The expansion is started and not awaited.
				Filters.FirstOrDefault()?.Data.ExpandAsync().DontAwait();
			}
		}

		private void CloseHintCommandExecute()
		{
			_commonSettings.SetHistoryHintVisibility(false);
			RaisePropertyChanged(nameof(IsHintVisible));
		}

		private void RemoveEditsCommandExecute()
		{
			// The layer id is captured before ResetLayer, so FinishCurrentEdit targets the same
			// layer. composer.CurrentLayer.Id is read without a null check, so a composer here
			// must have a current layer.
			IImageComposer composer = _imageComposerStorage.CurrentImageComposer;

			if (composer != null)
			{
				string currentLayerId = composer.CurrentLayer.Id;
				composer.ResetLayer(currentLayerId);
				composer.CurrentLayer?.RaiseEditsChanged();
				composer.FinishCurrentEdit(currentLayerId);

				_instrumentCollapser.CollapseLastExpandedAsync(null);
				// The views are marked inactive directly, and the collapser call before this is
				// not awaited.
				DeactivateAllFilters();
				RaisePropertyChanged(nameof(HasAnyEdits));
				RaisePropertyChanged(nameof(HasAnyActiveEdits));

				Analytics.Send(Common.Infrastructure.Logics.Special.AnalyticsEventsEnum.FilterButtonClicked, null);
			}
		}

		private void DeactivateAllFilters()
		{
			foreach (IEditFilterView filterViewModel in Filters)
			{
				filterViewModel.IsActive = false;
			}
		}

		/// <summary>
		/// Makes every step active and the newest non-raw edit current, unless the current edit is
		/// raw development.
		/// </summary>
		private void FastForward()
		{
			if (!IsDiscardedEdits())
			{
				ActivateAllFilters();
				SetLastEditCurrentEdit();
			}

			RaisePropertyChanged(nameof(HasAnyEdits));
			RaisePropertyChanged(nameof(HasAnyActiveEdits));
		}

		private void SetLastEditCurrentEdit()
		{
			// For example, with edits Raw, A, B this selects B. The current edit is replaced
			// unless the chosen edit is flagged as raw develop and is already current.
			IEditModel lastEdit = _imageComposerStorage.CurrentImageComposer?.CurrentLayer?.GetEdits().LastOrDefault(x => x.FilterType != FilterType.RawDevelopment);

			if (lastEdit != null && (!lastEdit.IsRawDevelop || lastEdit.Id != _imageComposerStorage.CurrentImageComposer?.CurrentLayer?.GetCurrentEdit()?.Id))
			{
				_imageComposerStorage.CurrentImageComposer?.SetCurrentEdit(lastEdit);
			}
		}

		private void ActivateAllFilters()
		{
			foreach (IEditFilterView filterViewModel in Filters)
			{
				filterViewModel.IsActive = true;
			}
		}

		/// <summary>
		/// Filters runs newest first, so this activates the given step and every older one. A view
		/// that is not in the list activates none.
		/// </summary>
		private void ActivateFiltersAfterCurrent(IFilterView currentFilter)
		{
			foreach (IEditFilterView editFilterViewModel in Filters.SkipWhile(x => x != currentFilter))
			{
				editFilterViewModel.IsActive = true;
			}
		}

		/// <summary>
		/// Deactivates only the newer steps above the given one. A view that is not in the list
		/// deactivates every step.
		/// </summary>
		private void DeactivateFiltersBeforeCurrent(IFilterView currentFilter)
		{
			foreach (IEditFilterView editFilterViewModel in Filters.TakeWhile(x => x != currentFilter))
			{
				editFilterViewModel.IsActive = false;
			}
		}

		private bool IsCurrentEditExist()
		{
			// Returns true when some step is expanded, and remembers that step. With no step
			// expanded, it returns true only when the remembered step is the newest one.
			IEditFilterView expandedFilter = Filters.Where(x => !x.Data.IsCollapsed).FirstOrDefault();
			if (expandedFilter != null)
			{
				_lastCurrentFilterView = expandedFilter;
				return true;
			}
			return _lastCurrentFilterView == Filters.FirstOrDefault();
		}

		private void SubscribeToLayerEvents(ILayerModel layer)
		{
			// Removing first keeps the handlers attached only once when the same layer is
			// initialised again.
			UnsubscribeFromLayerEvents(layer);
			layer.EditsChanged += OnEditsChanged;
			layer.EditRemoved += OnEditRemoved;
		}

		private void UnsubscribeFromLayerEvents(ILayerModel layer)
		{
			layer.EditsChanged -= OnEditsChanged;
			layer.EditRemoved -= OnEditRemoved;
		}

		/// <summary>
		/// Runs on each step's CollapsedChanged and skips the list work while an expansion is in
		/// progress. The two flags are raised in every case.
		/// </summary>
		private void ValidateCurrentEdit(bool isExpandInProgress)
		{
			IImageComposer composer = _imageComposerStorage.CurrentImageComposer;
			if (!isExpandInProgress && Filters.HasItems() && composer != null)
			{
				List<IEditModel> editModels = composer.CurrentLayer?
					.GetEdits()
					.Where(x => x.FilterType != FilterType.RawDevelopment)
					.ToList();

				// Raw development edits are excluded here. With no current edit, every step
				// becomes inactive.
				IEditModel currentEdit = editModels.FirstOrDefault(x => x.IsCurrent);
				if (currentEdit == null)
				{
					DeactivateAllFilters();
				}
				else
				{
					int currentEditIndex = editModels.FindIndex(e => e.Id == currentEdit.Id);
					// The list is reversed, so edit index i maps to view index Count - i - 1; this
					// relies on Filters holding these same edits. For example, four edits with the
					// current one at index 1 give view index 2.
					int filterIndex = editModels.Count - currentEditIndex - 1;
					var filterViewModel = currentEditIndex != -1 ? Filters.ElementAt(filterIndex) : null;
					if (filterViewModel != null)
					{
						DeactivateFiltersBeforeCurrent(filterViewModel);
						ActivateFiltersAfterCurrent(filterViewModel);

						if (_shouldExpandCurrentFilter)
						{
							filterViewModel.Data.ExpandAsync().DontAwait();
						}
					}
					else
					{
						foreach (IEditFilterView editFilterViewModel in Filters)
						{
							editFilterViewModel.IsActive = true;
						}
					}
				}

				// With no pending expansion request and no step open, the newest step is expanded
				// later at render priority, unless the current edit is raw development.
				if (!_shouldExpandCurrentFilter && !IsCurrentEditExist())
				{
					_dispatcher.BeginInvoke(ExpandFirstFilter, Common.Infrastructure.ApplicationEnvironment.DispatcherPriority.Render);
				}
				_shouldExpandCurrentFilter = false;
			}

			RaisePropertyChanged(nameof(HasAnyEdits));
			RaisePropertyChanged(nameof(HasAnyActiveEdits));
		}

		private void UpdateFiltersEnabled()
		{
			// Re-checks whether each filter model is enabled. Only data derived from
			// BaseFilterViewModel is checked.
			if (Filters?.Count > 0)
			{
				foreach (BaseFilterViewModel filterViewModel in Filters.Select(f => f.Data).OfType<BaseFilterViewModel>())
				{
					filterViewModel.GetModel().CheckFilterEnable();
				}
			}
		}

		private void OnComposerDetectionChanged()
		{
			// Runs whenever the composer's detection changes, so enablement follows it.
			UpdateFiltersEnabled();
		}

		protected override void OnCurrentLayerChanged(Common.Infrastructure.Events.EventArgs.CurrentLayerChangedEventArgs e)
		{
			// Moves the edit handlers from the previous layer to the new one. When the tab is
			// selected, the list is rebuilt without fast-forwarding, so the new layer's current
			// edit is kept and the step matching it is expanded.
			if (e.PreviousLayer != null)
			{
				UnsubscribeFromLayerEvents(e.PreviousLayer);
			}

			base.OnCurrentLayerChanged(e);
			InitEdits();

			if (IsSelected)
			{
				_shouldExpandCurrentFilter = true;
				CleanFiltersList(false);

				if (_imageComposerStorage.CurrentImageComposer != null)
				{
					InitViewModel();
				}

				RaisePropertyChanged(nameof(HasAnyEdits));
				RaisePropertyChanged(nameof(HasAnyActiveEdits));
			}
		}
	}
}
