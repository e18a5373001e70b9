using System;
using System.Collections.Generic;
using Common.Core.DataModels;
using Common.Infrastructure.ImageProcessing.Layers;
using Common.Infrastructure.ImageProcessing.Layers.Edits;
using Luminar.DAM.Infrastructure.ViewModels.Instruments;
using Luminar.Filters.DataModels.PanelItems;

namespace Luminar.Filters.Interfaces
{
    public interface IFilterView
    {
        IInstrument Data { get; }

        string IconColor { get; set; }
    }

    /// <summary>
    /// A step of the edit history shown in the Edits tab.
    /// </summary>
    public interface IEditFilterView : IFilterView
    {
        bool IsActive { get; set; }

        bool IsHighlighted { get; set; }

        /// <summary>
        /// The argument tells whether the mouse is over the view.
        /// </summary>
        event EventHandler<bool> Hovered;
    }

    public interface IFilterModel
    {
        /// <summary>
        /// Decides anew whether the filter is enabled.
        /// </summary>
        void CheckFilterEnable();
    }

    public interface IFiltersFactory
    {
        IEditFilterView CreateEdit(IEditModel edit, LayerInfo layerInfo);
    }

    public interface IToolsFiltersTabStateReporter
    {
        void RaiseEditsTabLoaded();
    }

    public interface IFilterIconsColorProvider
    {
        string GetIconColor(IconColor iconColor);
    }

    public interface IEditPanelLayoutDeserializer
    {
        IEnumerable<IPanelButtonInfo> GetButtonsInfo();
    }
}
