// Stand-in for AbApi.Models.AbApiEventHandler of the maker's shared library AbApi:
// the base of a handler for one API event.
using AbApi.Interfaces;
using AbLog.Commons.Interfaces;

namespace AbApi.Models
{
    public abstract class AbApiEventHandler : IAbApiEventHandler
    {
        /// <summary>
        /// Name of the event data this handler reads.
        /// </summary>
        public string EventDataName { get; set; }

        public IAbLog Logger { get; set; }

        public abstract void ExecuteInternal();

        public abstract void Prepare();

        public abstract bool Validate();
    }
}
