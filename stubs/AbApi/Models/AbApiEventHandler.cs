// Stand-in for AbApi.Models.AbApiEventHandler of the maker's shared library AbApi:
// the base of a handler for one API event; Execute runs Validate, then Prepare and ExecuteInternal.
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

        /// <summary>
        /// Does nothing when Validate returns false.
        /// </summary>
        public void Execute()
        {
            if (!Validate())
            {
                return;
            }

            Prepare();
            ExecuteInternal();
        }

        public abstract void ExecuteInternal();

        public abstract void Prepare();

        public abstract bool Validate();
    }
}
