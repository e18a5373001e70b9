using System;
using Common.Infrastructure.ImageProcessing.Layers.Edits;
using Common.Infrastructure.Interfaces.Models;

namespace Common.Infrastructure.ImageProcessing.Composer
{
    public interface IImageComposer
    {
        ILayerModel CurrentLayer { get; }

        event Action DetectionChanged;

        /// <summary>
        /// Makes the layer's RawDevelopment step current; the edits stay in its history.
        /// </summary>
        void ResetLayer(string layerId);

        void FinishCurrentEdit(string layerId);

        void SetCurrentEdit(IEditModel edit);
    }
}
