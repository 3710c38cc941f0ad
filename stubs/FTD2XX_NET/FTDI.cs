// Plain stand-in for the FTDI D2XX driver wrapper (FTD2XX_NET), with only the calls the program
// makes. No FTDI device exists on this machine, so every call answers FT_DEVICE_NOT_FOUND.
namespace FTD2XX_NET
{
    public class FTDI
    {
        public enum FT_STATUS
        {
            FT_OK,
            FT_INVALID_HANDLE,
            FT_DEVICE_NOT_FOUND
        }

        public FT_STATUS Reload(ushort vendorId, ushort productId)
        {
            return FT_STATUS.FT_DEVICE_NOT_FOUND;
        }

        public FT_STATUS Rescan()
        {
            return FT_STATUS.FT_DEVICE_NOT_FOUND;
        }

        public FT_STATUS CyclePort()
        {
            return FT_STATUS.FT_DEVICE_NOT_FOUND;
        }
    }
}
