/*
 * A Prism event carrying the catalog node that was selected.
 */
using Luminar.DAM.Core.Models.Nodes;
using Prism.Events;

namespace Luminar.DAM.Core.DAMEvents
{
    public class SelectedNodeModelChanged : PubSubEvent<CatalogNodeModel>
    {
    }
}
