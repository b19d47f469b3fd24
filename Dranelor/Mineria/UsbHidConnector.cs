using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace Mineria
{
    /// <summary>
    /// Exchanges whole HID reports with one device, opened through its Linux hidraw node. The
    /// environment variable MINERIA_HID_DEVICE names another node to open instead. Without a
    /// device nothing is thrown: writes do nothing and reads return an empty array.
    /// </summary>
    public abstract class UsbHidConnector
    {
        #region FIELDS

        private FileStream device;

        // Report size, report-ID byte included.
        private int bufferLength = 65;
        public int BufferLength
        {
            get { return bufferLength; }
            set { bufferLength = value; }
        }

        public event EventHandler ConnectionLost;

        #endregion

        // deviceId as in "Vid_1CD7&Pid_4000"
        public UsbHidConnector(string deviceId)
        {
            string path = Environment.GetEnvironmentVariable("MINERIA_HID_DEVICE");
            if (string.IsNullOrEmpty(path))
                path = findHidraw(deviceId);
            if (path == null)
                return;
            try
            {
                device = new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
            }
            catch (IOException) { }
            catch (UnauthorizedAccessException) { }
        }

        // METHODS
        #region public

        public void WriteBytes(byte[] data, uint length)
        {
            if (device == null)
                return;
            device.Write(data, 0, (int)length);
            device.Flush();
        }

        /// <summary>
        /// The next input report: byte 0 the report ID 0, then the bytes the device sent. Empty
        /// when the whole report has not come within one second.
        /// </summary>
        public byte[] ReadBytes()
        {
            if (device == null)
                return new byte[0];
            byte[] report = new byte[BufferLength];
            PollFd pollFd = new PollFd();
            pollFd.fd = device.SafeFileHandle.DangerousGetHandle().ToInt32();
            pollFd.events = POLLIN;
            // A pseudo-terminal may hand the report over in pieces.
            for (int received = 1; received < BufferLength; )
            {
                if (poll(ref pollFd, 1, 1000) < 1)
                    return new byte[0];
                int count = device.Read(report, received, BufferLength - received);
                if (count < 1)
                    return new byte[0];
                received += count;
            }
            return report;
        }

        public void WriteString(string value)
        {
            byte[] report = new byte[BufferLength];
            Encoding.ASCII.GetBytes(value, 0, value.Length, report, 1);
            WriteBytes(report, (uint)report.Length);
        }

        public string ReadString()
        {
            byte[] report = ReadBytes();
            if (report.Length == 0)
                return "";
            int end = Array.IndexOf(report, (byte)0, 1);
            return Encoding.ASCII.GetString(report, 1, (end < 0 ? report.Length : end) - 1);
        }

        #endregion

        #region protected

        protected void fireConnectionLostEvent()
        {
            if (device != null)
                device.Close();
            device = null;
            if (ConnectionLost != null)
                ConnectionLost(this, EventArgs.Empty);
        }

        #endregion

        #region private

        // Finds /dev/hidrawN whose uevent holds HID_ID=0003:0000VVVV:0000PPPP.
        private static string findHidraw(string deviceId)
        {
            string[] ids = deviceId.Split('&');
            string hidId = "HID_ID=0003:0000" + ids[0].Substring(4) + ":0000" + ids[1].Substring(4);
            if (!Directory.Exists("/sys/class/hidraw"))
                return null;
            foreach (string dir in Directory.GetDirectories("/sys/class/hidraw"))
            {
                string uevent = Path.Combine(dir, "device/uevent");
                if (!File.Exists(uevent))
                    continue;
                foreach (string line in File.ReadAllLines(uevent))
                    if (string.Equals(line, hidId, StringComparison.OrdinalIgnoreCase))
                        return "/dev/" + Path.GetFileName(dir);
            }
            return null;
        }

        private const short POLLIN = 1;

        [StructLayout(LayoutKind.Sequential)]
        private struct PollFd
        {
            public int fd;
            public short events;
            public short revents;
        }

        [DllImport("libc", SetLastError = true)]
        private static extern int poll(ref PollFd fds, uint nfds, int timeout);

        #endregion
    }
}
