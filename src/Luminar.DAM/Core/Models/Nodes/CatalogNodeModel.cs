namespace Luminar.DAM.Core.Models.Nodes
{
    /// <summary>
    /// A node of the image catalog.
    /// </summary>
    public class CatalogNodeModel
    {
    }
}
