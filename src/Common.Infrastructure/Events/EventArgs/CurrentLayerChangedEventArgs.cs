/*
 * Carries the layer that was current and the one that is now; TabbedFrameViewModel reads
 * CurrentLayer and allows it to be null.
 */
using Common.Infrastructure.Interfaces.Models;

namespace Common.Infrastructure.Events.EventArgs
{
    public class CurrentLayerChangedEventArgs : System.EventArgs
    {
        public ILayerModel PreviousLayer { get; }

        public ILayerModel CurrentLayer { get; }

        public CurrentLayerChangedEventArgs(ILayerModel previousLayer, ILayerModel currentLayer)
        {
            PreviousLayer = previousLayer;
            CurrentLayer = currentLayer;
        }
    }
}
