namespace Common.Infrastructure.Logics
{
    /// <summary>
    /// Keeps the last quick-compare value until it is reported.
    /// </summary>
    public class QuickCompareValueSaver
    {
        private object _value;

        public void SaveValue(object value)
        {
            _value = value;
        }

        internal object TakeValue()
        {
            object value = _value;
            _value = null;
            return value;
        }
    }
}
