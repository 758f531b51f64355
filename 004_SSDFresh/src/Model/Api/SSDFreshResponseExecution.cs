/*
 * Passes the supplied handler map to the base response execution, then registers a TestHandler
 * with event data name "test" for the PopUpDialogWithButtons event.
 */
using System.Collections.Generic;
using AbApi.Helper;
using AbApi.Interfaces;
using AbApi.Models;
using SSDFresh.Model.Api.AbApiHandler;

namespace SSDFresh.Model.Api
{
    internal class SSDFreshResponseExecution : AbApiResponseExecution
    {
        public SSDFreshResponseExecution(Dictionary<ApiEventHandler, IAbApiEventHandler> handlers) : base(handlers)
        {
            RegisterEventHandler(ApiEventHandler.PopUpDialogWithButtons,
                new TestHandler("test"));
        }
    }
}
