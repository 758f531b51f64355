/*
 * Holds the result of a remote call: a status code, meta and data text, and RestSharp header
 * parameters, each set only in the constructor.
 */
using System.Collections.Generic;
using RestSharp;

namespace DrabeRex.Model.Telemetry.Remote.Models
{
    public class RemoteEndpointResponse
    {
        public int ResponseCode { get; private set; }
        public string Meta { get; private set; }
        public string Data { get; private set; }
        public IList<Parameter> Headers { get; private set; }

        /// <summary>
        /// The headers list is kept by reference, not copied.
        /// </summary>
        public RemoteEndpointResponse(int responseCode, string meta, string data, IList<Parameter> headers)
        {
            ResponseCode = responseCode;
            Meta = meta;
            Data = data;
            Headers = headers;
        }
    }
}
