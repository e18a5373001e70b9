/*
 * Holds one tool group's views for the current layer and rebuilds them each time SetCurrentLayer
 * is called. The layer goes onto the group's FiltersGroupModel, the subclass's CreateViews builds
 * the new list, and Filters takes that list in a single Replace. Each view then gets the colour
 * that GetIconColor returns for its index. Subclasses read the views' data back through
 * GetItemsData, which keeps only the items of the requested type.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Core.Interfaces.Filters;
using Common.Infrastructure.Common.Collections;
using Common.Infrastructure.ImageProcessing.Layers;
using Common.MVVM;
using Luminar.Core.Storages;
using Luminar.Filters.Interfaces;
using Luminar.Filters.Models;

namespace Luminar.Filters.ViewModels.Base
{
    /// <summary>
    /// A group of tools; its views are built anew for each layer.
    /// </summary>
    public abstract class BaseFiltersGroupViewModel : ObservableItem
    {
        protected LuminarStorage LuminarStorage { get; }

        protected FiltersGroupModel FiltersGroupModel { get; }

        public string Hint { get; }

        public SortedObservableCollection<IFilterView> Filters { get; } = new RangeObservableCollection<IFilterView>(null);

        protected BaseFiltersGroupViewModel(LuminarStorage luminarStorage, IFiltersDTOFactory filtersDTOFactory,
            IFiltersFactory filtersFactory, string hint)
        {
            LuminarStorage = luminarStorage;
            // Each group owns its own model, built from the two factories it is handed.
            FiltersGroupModel = new FiltersGroupModel(filtersDTOFactory, filtersFactory);
            Hint = hint;
        }

        /// <summary>
        /// Builds the views for the layer, then colours each icon by its position.
        /// </summary>
        public virtual void SetCurrentLayer(LayerInfo layerInfo)
        {
            // This is set before CreateViews so that the subclass, which builds views from
            // FiltersGroupModel, sees the new layer rather than the old one.
            FiltersGroupModel.LayerInfo = layerInfo;
            Filters.Replace(CreateViews());

            // Colours are given after Replace, so indices follow the new list. With three views,
            // GetIconColor is asked for 0, 1 and 2.
            for (int i = 0; i < Filters.Count; i++)
            {
                Filters[i].IconColor = GetIconColor(i);
            }
        }

        protected IEnumerable<T> GetItemsData<T>()
        {
            // OfType drops views whose Data is null or of another type, so the result can be
            // shorter than Filters.
            return Filters.Select(x => x.Data).OfType<T>();
        }

        protected IEnumerable<BaseFilterViewModel> GetFiltersViewModels()
        {
            return GetItemsData<BaseFilterViewModel>();
        }

        protected abstract List<IFilterView> CreateViews();

        protected abstract string GetIconColor(int index);
    }
}
