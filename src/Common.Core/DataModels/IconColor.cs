namespace Common.Core.DataModels
{
    /// <summary>
    /// The icon at Index of Count icons, coloured between the Start and End gradient colours.
    /// </summary>
    public class IconColor
    {
        public string Start { get; }

        public string End { get; }

        public int Count { get; }

        public int Index { get; }

        public IconColor(string start, string end, int count, int index)
        {
            Start = start;
            End = end;
            Count = count;
            Index = index;
        }
    }
}
