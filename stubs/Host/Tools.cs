// Stand-in for the host program's tools: the filter views and tools it makes for the panel, the
// filters' layer infos, the tool groups' info, the icon colours and the instrument collapser.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common.Core.DataModels;
using Common.Core.DTO;
using Common.Core.Interfaces.Filters;
using Common.Core.Interfaces.Instruments;
using Common.Infrastructure.Enums;
using Common.Infrastructure.ImageProcessing.Layers;
using Common.Infrastructure.ImageProcessing.Layers.Edits;
using Luminar.Core.Documents;
using Luminar.DAM.Infrastructure.ViewModels.Instruments;
using Luminar.Filters.DataModels.PanelItems;
using Luminar.Filters.Interfaces;
using Luminar.Filters.Models;
using Luminar.Filters.ViewModels;

namespace Host
{
    /// <summary>
    /// A tool that needs faces is enabled only while the composer detects some.
    /// </summary>
    public class ToolModel : IFilterModel
    {
        private readonly ComposerStorage _storage;
        private readonly bool _needsFaces;

        public bool IsEnabled { get; private set; } = true;

        public ToolModel(ComposerStorage storage, FilterType filterType)
        {
            _storage = storage;
            _needsFaces = filterType == FilterType.Portrait;
        }

        public void CheckFilterEnable() => IsEnabled = !_needsFaces || _storage.Composer?.HasFaces == true;
    }

    public class Tool : BaseFilterViewModel
    {
        private readonly ToolModel _model;

        public string Name { get; }

        public Tool(NavigationToViewEnum mode, string name, ToolModel model, Collapser collapser)
            : base(mode)
        {
            Name = name;
            _model = model;
            collapser.Track(this);
        }

        public override IFilterModel GetModel() => _model;
    }

    public class FilterView : IEditFilterView
    {
        public Tool Tool { get; }

        public IInstrument Data => Tool;

        public string IconColor { get; set; }

        public bool IsActive { get; set; }

        public bool IsHighlighted { get; set; }

        public event EventHandler<bool> Hovered;

        public FilterView(Tool tool) => Tool = tool;

        public void Hover(bool isMouseOver) => Hovered?.Invoke(this, isMouseOver);
    }

    /// <summary>
    /// Expanding an edit's tool makes its edit the current one, as the host's history does.
    /// </summary>
    public class FiltersFactory : IFiltersFactory
    {
        private readonly ComposerStorage _storage;
        private readonly Collapser _collapser;

        public FiltersFactory(ComposerStorage storage, Collapser collapser)
        {
            _storage = storage;
            _collapser = collapser;
        }

        public IEditFilterView CreateEdit(IEditModel edit, LayerInfo layerInfo)
        {
            var tool = new Tool(NavigationToViewEnum.Default, edit.FilterType.ToString(), new ToolModel(_storage, edit.FilterType), _collapser);
            tool.CollapsedChanged += isExpandInProgress =>
            {
                if (isExpandInProgress)
                {
                    _storage.Composer.SetCurrentEdit(edit);
                }
            };
            return new FilterView(tool);
        }
    }

    /// <summary>
    /// Keeps one tool expanded at a time: expanding one collapses the one expanded before.
    /// </summary>
    public class Collapser : IInstrumentCollapser
    {
        private IInstrument _lastExpanded;

        public void Track(IInstrument instrument)
        {
            instrument.CollapsedChanged += isExpandInProgress =>
            {
                if (isExpandInProgress && _lastExpanded != instrument)
                {
                    IInstrument previous = _lastExpanded;
                    _lastExpanded = instrument;
                    previous?.CollapseAsync(true);
                }
            };
        }

        public void FastCollapseLastExpanded() => _lastExpanded?.CollapseAsync(true);

        public Task CollapseLastExpandedAsync(IInstrument instrumentToKeep)
        {
            return _lastExpanded == instrumentToKeep ? Task.CompletedTask : _lastExpanded?.CollapseAsync(false) ?? Task.CompletedTask;
        }
    }

    /// <summary>
    /// A tool group; a tool is highlighted when the current layer has an edit of its filter.
    /// </summary>
    public class GroupInfo : IExtendedGroupInfo
    {
        private readonly ComposerStorage _storage;
        private readonly Collapser _collapser;
        private readonly (FilterType FilterType, NavigationToViewEnum Mode)[] _tools;

        public string Hint { get; }

        public string StartGradientColor { get; }

        public string EndGradientColor { get; }

        public GroupInfo(ComposerStorage storage, Collapser collapser, string hint, string startColor, string endColor,
            params (FilterType, NavigationToViewEnum)[] tools)
        {
            _storage = storage;
            _collapser = collapser;
            Hint = hint;
            StartGradientColor = startColor;
            EndGradientColor = endColor;
            _tools = tools;
        }

        public IEnumerable<IFilterView> GenerateViews(FiltersGroupModel groupModel, ILuminarImageDocument document)
        {
            if (document == null)
            {
                return Enumerable.Empty<IFilterView>();
            }

            Layer layer = _storage.Composer?.Layers.FirstOrDefault(x => x.Id == groupModel.LayerInfo?.Id);
            return _tools.Select(x => new FilterView(new Tool(x.Mode, groupModel.FiltersDTOFactory.GetFilterName(x.FilterType),
                new ToolModel(_storage, x.FilterType), _collapser)
            {
                IsHighlighted = layer?.GetVisibleEdits().Any(e => e.FilterType == x.FilterType) == true
            }));
        }
    }

    /// <summary>
    /// Blends the start and end colours (#RRGGBB) by the icon's position.
    /// </summary>
    public class IconColorProvider : IFilterIconsColorProvider
    {
        public string GetIconColor(IconColor iconColor)
        {
            double share = iconColor.Count > 1 ? (double)iconColor.Index / (iconColor.Count - 1) : 0;
            int start = Convert.ToInt32(iconColor.Start.TrimStart('#'), 16);
            int end = Convert.ToInt32(iconColor.End.TrimStart('#'), 16);
            int Channel(int shift) => (int)Math.Round(((start >> shift) & 255) * (1 - share) + ((end >> shift) & 255) * share) << shift;
            return $"#{Channel(16) | Channel(8) | Channel(0):X6}";
        }
    }

    /// <summary>
    /// The layer infos of a few filters; Portrait has a sub-layer, Crop and Mask have none.
    /// </summary>
    public class FiltersInfo : IFiltersInfo
    {
        private readonly Dictionary<FilterType, AdjustmentLayerInfo> _layers = new Dictionary<FilterType, AdjustmentLayerInfo>
        {
            [FilterType.Light] = new AdjustmentLayerInfo(FilterType.Light, "Light", "Light", 1,
                new List<(string, List<IEffectDTO>)> { Group("Basic", "Exposure", "Contrast"), Group("Advanced", "Exposure", "Shadows") }),
            [FilterType.Color] = new AdjustmentLayerInfo(FilterType.Color, "Color", "Color", 2,
                new List<(string, List<IEffectDTO>)> { Group("Basic", "Saturation", "Vibrance") }),
            [FilterType.Portrait] = new AdjustmentLayerInfo(FilterType.Portrait, "Portrait", "Portrait", 3,
                new List<(string, List<IEffectDTO>)> { Group("Face", "Slim", "Eyes") },
                new List<AdjustmentLayerInfo>
                {
                    new AdjustmentLayerInfo(FilterType.FaceLight, "Face Light", "FaceLight", 1,
                        new List<(string, List<IEffectDTO>)> { Group("Light", "Amount") })
                })
        };

        public AdjustmentLayerInfo GetAdjustmentLayerInfo(FilterType filterType) => _layers.GetValueOrDefault(filterType);

        private static (string, List<IEffectDTO>) Group(string name, params string[] effects)
        {
            return (name, effects.Select(x => (IEffectDTO)new EffectDTO(x)).ToList());
        }
    }
}
