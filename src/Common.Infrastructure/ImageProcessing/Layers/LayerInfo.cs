namespace Common.Infrastructure.ImageProcessing.Layers
{
    /// <summary>
    /// What identifies a layer to the tools.
    /// </summary>
    public class LayerInfo
    {
        public string Id { get; }

        public string Name { get; }

        public LayerInfo(string id, string name)
        {
            Id = id;
            Name = name;
        }
    }
}
