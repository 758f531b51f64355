/*
 * Published after a drive is ignored or WMI is started, telling which of these caused the drive
 * update.
 */
using SSDFresh.Model.Enums;

namespace SSDFresh.Model.Messages
{
    public class UpdateDriveItemViewModels
    {
        public UpdateDrivesOrigin Origin { get; }

        public UpdateDriveItemViewModels(UpdateDrivesOrigin origin)
        {
            Origin = origin;
        }
    }
}
