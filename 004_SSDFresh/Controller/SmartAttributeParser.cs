using System;
using System.Collections.Generic;
using SSDFresh.ViewModel.ViewModels;

namespace Controller.SmartData
{
    /// <summary>
    /// Turns the attribute table Windows returns (MSStorageDriver_FailurePredictData.VendorSpecific)
    /// into attribute rows.
    /// </summary>
    public static class SmartAttributeParser
    {
        private const int _headerLength = 2;
        private const int _entryLength = 12;
        private const int _maxEntries = 30;

        /// <summary>
        /// After 2 bytes of revision come up to 30 entries of 12 bytes: id, 2 flag bytes, current
        /// value, worst value, 6 raw bytes (little-endian) and 1 reserved byte. Id 0 marks an empty slot.
        /// </summary>
        public static List<SmartAttributeViewModel> Parse(byte[] vendorSpecific)
        {
            var attributes = new List<SmartAttributeViewModel>();
            for (var i = 0; i < _maxEntries; i++)
            {
                var offset = _headerLength + i * _entryLength;
                if (offset + _entryLength > vendorSpecific.Length)
                {
                    break;
                }

                int id = vendorSpecific[offset];
                if (id == 0)
                {
                    continue;
                }

                ulong raw = 0;
                for (var b = 5; b >= 0; b--)
                {
                    raw = (raw << 8) | vendorSpecific[offset + 5 + b];
                }

                attributes.Add(new SmartAttributeViewModel
                {
                    Id = id,
                    HexId = id.ToString("X2"),
                    Type = Enum.IsDefined(typeof(SmartAttributeType), id) ? (SmartAttributeType) id : SmartAttributeType.Undefined,
                    Value = vendorSpecific[offset + 3].ToString(),
                    RawValue = raw.ToString()
                });
            }

            return attributes;
        }
    }
}
