using System;
using System.Collections.Generic;
using Common.Core.Interfaces;
using Common.Infrastructure.ImageProcessing.Layers;
using Common.Infrastructure.ImageProcessing.Layers.Edits;

namespace Common.Infrastructure.Interfaces.Models
{
    public interface ILayerModel : ILayer
    {
        LayerInfo LayerInfo { get; }

        event Action<IEnumerable<IEditModel>> EditsChanged;

        event Action EditRemoved;

        /// <summary>
        /// All edits, oldest first.
        /// </summary>
        IEnumerable<IEditModel> GetEdits();

        /// <summary>
        /// The edits without the RawDevelopment step, oldest first.
        /// </summary>
        IEnumerable<IEditModel> GetVisibleEdits();

        IEditModel GetCurrentEdit();

        /// <summary>
        /// Raises EditsChanged with the visible edits.
        /// </summary>
        void RaiseEditsChanged();
    }
}
