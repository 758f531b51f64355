// Stand-in for AbApi.Models.AbApiRequestSettings of the maker's shared library AbApi:
// the settings of one API request (call parameters, user, custom settings).
using System.Collections.Generic;
using System.Collections.Specialized;

namespace AbApi.Models
{
    public class AbApiRequestSettings
    {
        private readonly Dictionary<string, object> _customRequestSettings = new Dictionary<string, object>();

        public AbApiRequestSettings(NameValueCollection callParameters, string abUserId, string email)
        {
            CallParameters = callParameters;
            AbUserId = abUserId;
            Email = email;
        }

        public NameValueCollection CallParameters { get; }

        public string AbUserId { get; }

        public string Email { get; }

        public IReadOnlyDictionary<string, object> CustomRequestSettings => _customRequestSettings;

        /// <summary>
        /// Adds a setting, or replaces the one of the same name.
        /// </summary>
        public void AddCustomRequestSetting(string name, object value)
        {
            _customRequestSettings[name] = value;
        }
    }
}
