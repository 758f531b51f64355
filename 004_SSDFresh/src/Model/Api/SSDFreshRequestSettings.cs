/*
 * Builds request settings from the call parameters and the given user's AbUserId and Email, then
 * adds a custom setting named "test" set to true.
 */
using System.Collections.Specialized;
using AbApi.Models;
using PrinoTia.Model.Models;

namespace SSDFresh.Model.Api
{
    internal class SSDFreshRequestSettings : AbApiRequestSettings
    {
        public SSDFreshRequestSettings(NameValueCollection callParameters, User user) : base(callParameters,
            user.AbUserId, user.Email)
        {
            AddCustomRequestSetting("test", true);
        }
    }
}
