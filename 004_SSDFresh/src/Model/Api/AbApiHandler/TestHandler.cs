/*
 * An API event handler that stores its event data name, accepts every validation, does nothing in
 * Prepare and, when executed, only writes a debug message.
 */
using AbApi.Models;

namespace SSDFresh.Model.Api.AbApiHandler
{
    internal class TestHandler : AbApiEventHandler
    {
        public TestHandler(string eventdataName)
        {
            EventDataName = eventdataName;
        }

        public override void ExecuteInternal()
        {
            Logger?.Debug("Testhandler's Execute method executed");
        }

        public override void Prepare()
        {
        }

        public override bool Validate()
        {
            return true;
        }
    }
}
