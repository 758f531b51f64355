// Stand-in for System.ServiceProcess.ServiceController, ServiceControllerStatus and ServiceStartMode
// of Windows (package System.ServiceProcess.ServiceController): the services StandIn.WindowsHost
// holds, their start type being the Start value under HKLM\SYSTEM\CurrentControlSet\Services\<name>.
using System;
using System.Linq;
using StandIn;

namespace System.ServiceProcess
{
    public enum ServiceControllerStatus
    {
        Stopped = 1,
        Running = 4
    }

    public enum ServiceStartMode
    {
        Automatic = 2,
        Disabled = 4
    }

    public class ServiceController : IDisposable
    {
        private ServiceControllerStatus? _status;

        static ServiceController()
        {
            WindowsHost.RegisterServiceManager();
        }

        public ServiceController(string name)
        {
            ServiceName = name;
        }

        public string ServiceName { get; private set; }

        // As on Windows, the status is read once and kept until Refresh().
        public ServiceControllerStatus Status
        {
            get
            {
                if (_status == null)
                {
                    _status = WindowsHost.StatusOf(ServiceName);
                }
                return _status.Value;
            }
        }

        public static ServiceController[] GetServices()
        {
            return WindowsHost.ServiceNames.Select(name => new ServiceController(name) { _status = WindowsHost.StatusOf(name) }).ToArray();
        }

        public void Refresh()
        {
            _status = null;
        }

        public void Start()
        {
            WindowsHost.StartService(ServiceName);
        }

        // An in-memory controller holds no service handle, so there is nothing to release.
        public void Dispose()
        {
        }
    }
}
