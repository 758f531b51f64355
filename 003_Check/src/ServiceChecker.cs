/*
 * Checks and repairs the state of three Windows services, found by the service names "Schedule",
 * "Winmgmt" and "VSS". The constructor looks each one up once and keeps its controller. The Is…
 * methods report whether a service is running, or whether it is not disabled. The Start… methods
 * set the start mode to Automatic through ServiceHelper and start the service when needed. Every
 * public method throws ArgumentNullException if its service was not found at construction.
 */
using System;
using System.Collections.Generic;
using System.ServiceProcess;


namespace Check {
    public class ServiceChecker {
        /// <summary>
        /// Each field is null when no installed service has the matching name, and the guard at the
        /// top of every method depends on that.
        /// </summary>
        private readonly ServiceController schedular, wmi, shadow;

        public ServiceChecker() {
            // Takes one snapshot of the installed services, so a service installed after
            // construction is not seen by this instance.
            List<ServiceController> list = new List<ServiceController>(ServiceController.GetServices());

            // List.Find returns the first match or null, and string.Equals compares
            // case-sensitively, so the name must match exactly.
            this.schedular = list.Find(
                (ServiceController p) => { return p.ServiceName.Equals("Schedule"); }
            );

            this.wmi = list.Find(
                (ServiceController p) => { return p.ServiceName.Equals("Winmgmt"); }
            );

            this.shadow = list.Find(
                (ServiceController p) => { return p.ServiceName.Equals("VSS"); }
            );
        }

        public bool IsShadowCopyStarted() {
            if (this.shadow == null) {
                throw new ArgumentNullException("shadow", "Service not found!");
            }
            // Only Running counts as started, so StartPending, Paused or Stopped all give false.
            return this.shadow.Status == ServiceControllerStatus.Running;
        }
        public bool IsSchedularStarted() {
            if (this.schedular == null) {
                throw new ArgumentNullException("schedular", "Service not found!");
            }
            return this.schedular.Status == ServiceControllerStatus.Running;
        }

        public bool IsWmiStarted() {
            if (this.wmi == null) {
                throw new ArgumentNullException("wmi", "Service not found!");
            }
            return this.wmi.Status == ServiceControllerStatus.Running;
        }

        public bool IsSchedularAutoStart() {
            if (this.schedular == null) {
                throw new ArgumentNullException("schedular", "Service not found!");
            }
            // Anything other than disabled counts as auto-start here; a registry Start value of 3
            // (manual) is not "4", so this returns true.
            return !ServiceHelper.serviceDisabled(this.schedular);
        }

        public bool IsWmiAutoStart() {
            if (this.wmi == null) {
                throw new ArgumentNullException("wmi", "Service not found!");
            }
            return !ServiceHelper.serviceDisabled(this.wmi);
        }

        public bool IsShadowAutoStart() {
            if (this.shadow == null) {
                throw new ArgumentNullException("shadow", "Service not found!");
            }
            return !ServiceHelper.serviceDisabled(this.shadow);
        }

        public bool StartSchedular() {
            if (this.schedular == null) {
                throw new ArgumentNullException("schedular", "Service not found!");
            }
            // Repairs the service when it is either disabled or not running; a service that is
            // already both enabled and running skips all changes and returns true.
            if (!IsSchedularAutoStart() || this.schedular.Status != ServiceControllerStatus.Running) {
                // Sets Automatic even when the service is only stopped, so a manual service
                // becomes automatic as a side effect; this throws ExternalException when the
                // configuration cannot be opened or changed.
                ServiceHelper.ChangeStartMode(this.schedular, ServiceStartMode.Automatic);
                if (schedular.Status != ServiceControllerStatus.Running) {
                    // Start only requests the start and is not followed by a wait here, so the
                    // status check below can still see a non-Running state.
                    schedular.Start();
                }
                // Success requires both a non-disabled registry setting and Running as read right
                // after the start request.
                if (!ServiceHelper.serviceDisabled(schedular) && schedular.Status == ServiceControllerStatus.Running) {
                    return true;
                }
                return false;
            }
            return true;

        }


        public bool StartWmi() {
            if (this.wmi == null) {
                throw new ArgumentNullException("wmi", "Service not found!");
            }
            // Same repair sequence as StartSchedular, applied to the Winmgmt service.
            if (!IsWmiAutoStart() || this.wmi.Status != ServiceControllerStatus.Running) {
                ServiceHelper.ChangeStartMode(this.wmi, ServiceStartMode.Automatic);
                if (wmi.Status != ServiceControllerStatus.Running) {
                    wmi.Start();
                }
                if (!ServiceHelper.serviceDisabled(wmi) && wmi.Status == ServiceControllerStatus.Running) {
                    return true;
                }
                return false;
            }
            return true;
        }

        public bool StartShadow() {
            if (this.shadow == null) {
                throw new ArgumentNullException("shadow", "Service not found!");
            }
            // Same repair sequence as StartSchedular, applied to the VSS service.
            if (!IsShadowAutoStart() || this.shadow.Status != ServiceControllerStatus.Running) {
                ServiceHelper.ChangeStartMode(this.shadow, ServiceStartMode.Automatic);
                if (shadow.Status != ServiceControllerStatus.Running) {
                    shadow.Start();
                }
                if (!ServiceHelper.serviceDisabled(shadow) && shadow.Status == ServiceControllerStatus.Running) {
                    return true;
                }
                return false;
            }
            return true;
        }
    }
}
