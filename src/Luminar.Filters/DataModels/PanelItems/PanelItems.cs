/*
 * Contracts for the panel layout: a button description creates its tab button, and a group
 * description supplies a hint, gradient colours and the filter views for a group model and
 * document.
 */
using System.Collections.Generic;
using Luminar.Core.Documents;
using Luminar.Filters.Interfaces;
using Luminar.Filters.Models;
using Luminar.Filters.Tabs;
using Luminar.Filters.Tabs.Buttons;

namespace Luminar.Filters.DataModels.PanelItems
{
    /// <summary>
    /// A tab button of the panel layout.
    /// </summary>
    public interface IPanelButtonInfo
    {
        ITabButton<IEditTabViewModel> Create();
    }

    public interface IExtendedGroupInfo
    {
        string Hint { get; }

        string StartGradientColor { get; }

        string EndGradientColor { get; }

        IEnumerable<IFilterView> GenerateViews(FiltersGroupModel groupModel, ILuminarImageDocument document);
    }
}
