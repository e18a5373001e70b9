// Stand-in for the host program's image engine: an in-memory composer whose layers hold their
// edits in order, a RawDevelopment step first, one edit of a layer current.
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Infrastructure.Enums;
using Common.Infrastructure.Events.EventArgs;
using Common.Infrastructure.ImageProcessing;
using Common.Infrastructure.ImageProcessing.Composer;
using Common.Infrastructure.ImageProcessing.Layers;
using Common.Infrastructure.ImageProcessing.Layers.Edits;
using Common.Infrastructure.Interfaces.Models;

namespace Host
{
    public class Edit : IEditModel
    {
        public string Id { get; }

        public FilterType FilterType { get; }

        public bool IsCurrent { get; set; }

        public bool IsRawDevelop => FilterType == FilterType.RawDevelopment;

        public Edit(string id, FilterType filterType)
        {
            Id = id;
            FilterType = filterType;
        }
    }

    public class Layer : ILayerModel
    {
        private readonly List<Edit> _edits = new List<Edit>();

        public string Id => LayerInfo.Id;

        public LayerInfo LayerInfo { get; }

        public event Action<IEnumerable<IEditModel>> EditsChanged;

        public event Action EditRemoved;

        public Layer(string id, params FilterType[] edits)
        {
            LayerInfo = new LayerInfo(id, id);
            foreach (FilterType filterType in edits.Prepend(FilterType.RawDevelopment))
            {
                _edits.Add(new Edit($"{id}.{_edits.Count}", filterType));
            }
            SetCurrentEdit(_edits.Last());
        }

        public IEnumerable<IEditModel> GetEdits() => _edits;

        public IEnumerable<IEditModel> GetVisibleEdits() => _edits.Where(x => !x.IsRawDevelop);

        public IEditModel GetCurrentEdit() => _edits.FirstOrDefault(x => x.IsCurrent);

        public void RaiseEditsChanged() => EditsChanged?.Invoke(GetVisibleEdits());

        public void SetCurrentEdit(IEditModel edit) => _edits.ForEach(x => x.IsCurrent = x == edit);

        public void RemoveEdit(IEditModel edit)
        {
            _edits.Remove((Edit)edit);
            if (edit.IsCurrent)
            {
                SetCurrentEdit(_edits.Last());
            }
            EditRemoved?.Invoke();
        }
    }

    public class Composer : IImageComposer
    {
        public List<Layer> Layers { get; }

        public ILayerModel CurrentLayer { get; set; }

        public bool HasFaces { get; private set; }

        public event Action DetectionChanged;

        public Composer(params Layer[] layers)
        {
            Layers = layers.ToList();
            CurrentLayer = layers[0];
        }

        public void ResetLayer(string layerId)
        {
            Layer layer = Layers.Single(x => x.Id == layerId);
            layer.SetCurrentEdit(layer.GetEdits().First());
        }

        // The in-memory composer applies an edit at once, so there is nothing to finish.
        public void FinishCurrentEdit(string layerId)
        {
        }

        public void SetCurrentEdit(IEditModel edit) => ((Layer)CurrentLayer).SetCurrentEdit(edit);

        public void SetDetection(bool hasFaces)
        {
            HasFaces = hasFaces;
            DetectionChanged?.Invoke();
        }
    }

    public class ComposerStorage : IImageComposerStorage
    {
        public Composer Composer { get; private set; }

        public IImageComposer CurrentImageComposer => Composer;

        public event Action<CurrentLayerChangedEventArgs> CurrentLayerChanged;

        public event Action<bool> ComposerInit;

        public event Action<IImageComposer> ComposerCleaning;

        public event Action ComposerCleaned;

#pragma warning disable CS0067 // this host neither re-initialises a composer nor applies presets
        public event Action ComposerReinit;

        public event Action PresetApplied;
#pragma warning restore CS0067

        public void Open(Composer composer)
        {
            Composer = composer;
            ComposerInit?.Invoke(false);
            CurrentLayerChanged?.Invoke(new CurrentLayerChangedEventArgs(null, composer.CurrentLayer));
        }

        public void SelectLayer(Layer layer)
        {
            ILayerModel previousLayer = Composer.CurrentLayer;
            Composer.CurrentLayer = layer;
            CurrentLayerChanged?.Invoke(new CurrentLayerChangedEventArgs(previousLayer, layer));
        }

        public void Close()
        {
            ComposerCleaning?.Invoke(Composer);
            Composer = null;
            ComposerCleaned?.Invoke();
        }
    }
}
