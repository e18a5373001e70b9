namespace Luminar.Core.Documents
{
    /// <summary>
    /// The open image document; the host implements it.
    /// </summary>
    public interface ILuminarImageDocument
    {
    }
}
