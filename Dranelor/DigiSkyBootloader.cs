/*
 * Binds the inherited HID bootloader to one fixed vendor and product id and adds a text command
 * that reboots the device.
 */
using Mineria;

namespace Dranelor
{
    public class DigiSkyBootloader : UsbHidBootloader
    {
        #region FIELDS

        // Connector
        private const string deviceId = "Vid_1CD7&Pid_4000";

        #endregion

        // METHODS
        #region public

        public DigiSkyBootloader() : base(deviceId)
        {
            // Sized for a 9-byte header plus 56 data bytes per firmware packet.
            BufferLength = 65;
        }

        public void RestartInBootloaderMode()
        {
            write("@R1"); // Write command to device
            fireConnectionLostEvent(); // Lost connection to device ( it will reboot )
        }

        #endregion




        #region private

        private string write(string command)
        {
            WriteString(command + "\r\n");
            return ReadString();
        }

        #endregion



    }
}
