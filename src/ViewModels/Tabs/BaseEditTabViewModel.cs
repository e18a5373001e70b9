/*
 * Base edit-tab view-model holding a tab's translated name, its button type and a back title, with
 * empty virtual navigation and layer hooks for subclasses. With the composer storage constructor,
 * it also subscribes to the storage's CurrentLayerChanged event and routes it to an overridable
 * handler.
 */
using System;
using System.Threading.Tasks;
using Luminar.Filters.Tabs;
using Luminar.Filters.Tabs.Content.Interfaces;
using Common.Core.Enums;
using Common.Infrastructure.Common.Extensions;
using Common.Infrastructure.Enums;
using Common.Infrastructure.ImageProcessing;
using Common.Infrastructure.ImageProcessing.Layers;
using Common.Localizer.Helpers;
using Common.MVVM;

namespace Luminar.RightPanel.ViewModels.Tabs
{
    public class BaseEditTabViewModel : ObservableItem, IEditTabViewModel
    {
        private readonly IImageComposerStorage _composerStorage;

        public event Action HighlightChanged;
        
        public string TypeName { get; }

        public bool IsSelected { get; set; }

        public ButtonType Type { get; }

        public virtual bool IsHighlighted { get; set; }

        public string BackTitle { get; }

        public event Action<bool> VisibilityChanged;

        /// <summary>
        /// Chains to the other constructor with typeName as the back title, so BackTitle keeps the
        /// untranslated name while TypeName is translated.
        /// </summary>
        public BaseEditTabViewModel(IImageComposerStorage composerStorage, string typeName, ButtonType type)
            : this(typeName, type, typeName)
        {
            _composerStorage = composerStorage;
            TypeName = typeName.Translate();
            Type = type;
            // Only this constructor subscribes to layer changes; tabs built with the
            // three-argument constructor never receive OnCurrentLayerChanged.
            _composerStorage.CurrentLayerChanged += OnCurrentLayerChanged;
        }

        public BaseEditTabViewModel(string typeName, ButtonType type, string backTitle)
        {
            TypeName = typeName.Translate();
            BackTitle = backTitle;
            Type = type;
        }

        public virtual void SetCurrentLayer(LayerInfo layerInfo)
        {
        }


        /// <summary>
        /// The default does no work and just awaits an already completed task.
        /// </summary>
        public virtual async Task OnNavigateToModuleAsync(NavigationToViewEnum currentMode)
        {
            await Task.CompletedTask.FreeContext();
        }

        public virtual void OnNavigateTo()
        {
        }

        public virtual void OnNavigateFrom()
        {
        }

        /// <summary>
        /// Subclasses call this after their highlight state changes so that HighlightChanged
        /// subscribers are notified.
        /// </summary>
        protected void OnHighlightChanged()
        {
            HighlightChanged?.Invoke();
        }

        /// <summary>
        /// Empty by default; it runs for each CurrentLayerChanged event raised by the composer
        /// storage.
        /// </summary>
        protected virtual void OnCurrentLayerChanged(Common.Infrastructure.Events.EventArgs.CurrentLayerChangedEventArgs e)
        {
        }
    }
}
