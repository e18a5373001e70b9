using System;
using Common.Infrastructure.Events.EventArgs;
using Common.Infrastructure.ImageProcessing.Composer;

namespace Common.Infrastructure.ImageProcessing
{
    /// <summary>
    /// Holds the image composer of the open image; implemented by the host's engine.
    /// </summary>
    public interface IImageComposerStorage
    {
        IImageComposer CurrentImageComposer { get; }

        event Action<CurrentLayerChangedEventArgs> CurrentLayerChanged;

        event Action<bool> ComposerInit;

        event Action ComposerReinit;

        event Action<IImageComposer> ComposerCleaning;

        event Action ComposerCleaned;

        event Action PresetApplied;
    }
}
