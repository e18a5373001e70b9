using System.Collections.Generic;

namespace Common.Infrastructure.Logics
{
    /// <summary>
    /// Gathers the values the user sets in one filter until they are reported.
    /// </summary>
    public class FilterValuesSaver
    {
        private string _filterName;
        private Dictionary<string, string> _values = new Dictionary<string, string>();

        /// <summary>
        /// A value of another filter starts the gathering anew.
        /// </summary>
        public void SaveValue(string filterName, string parameterName, string value)
        {
            if (filterName != _filterName)
            {
                _filterName = filterName;
                _values = new Dictionary<string, string>();
            }

            _values[parameterName] = value;
        }

        internal (string, Dictionary<string, string>)? TakeValues()
        {
            if (_filterName == null)
            {
                return null;
            }

            (string, Dictionary<string, string>) values = (_filterName, _values);
            _filterName = null;
            _values = new Dictionary<string, string>();
            return values;
        }
    }
}
