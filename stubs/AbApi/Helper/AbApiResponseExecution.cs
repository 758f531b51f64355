// Stand-in for AbApi.Helper.AbApiResponseExecution of the maker's shared library AbApi:
// keeps one handler per API event.
using System.Collections.Generic;
using AbApi.Interfaces;
using AbApi.Models;

namespace AbApi.Helper
{
    public class AbApiResponseExecution
    {
        private readonly Dictionary<ApiEventHandler, IAbApiEventHandler> _handlers;

        public AbApiResponseExecution(Dictionary<ApiEventHandler, IAbApiEventHandler> handlers)
        {
            _handlers = handlers;
        }

        /// <summary>
        /// Registers the handler for the event, replacing one registered before.
        /// </summary>
        public void RegisterEventHandler(ApiEventHandler apiEvent, IAbApiEventHandler handler)
        {
            _handlers[apiEvent] = handler;
        }
    }
}
