using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Dranelor;
using Mineria;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dranelor.Tests
{
    /// <summary>Runs the stand-in device on a new path and points MINERIA_HID_DEVICE at it.</summary>
    internal sealed class StandIn : IDisposable
    {
        private readonly Process process;
        private readonly StringBuilder output = new StringBuilder();
        /// <summary>
        /// A new GUID per instance gives each run its own link path in the temp directory.
        /// </summary>
        private readonly string path = Path.Combine(Path.GetTempPath(), "digisky-" + Guid.NewGuid().ToString("N"));

        public StandIn()
        {
            ProcessStartInfo start = new ProcessStartInfo("mono", "DigiSkyDevice.exe " + path);
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            start.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
            process = Process.Start(start);
            // Output lines arrive on another thread, hence the lock shared with Lines.
            process.OutputDataReceived += delegate(object sender, DataReceivedEventArgs e) { lock (output) output.AppendLine(e.Data); };
            process.BeginOutputReadLine();
            // Waits up to 100 × 100 ms, ten seconds, for the link; if it never appears the
            // constructor still goes on.
            for (int i = 0; i < 100 && !File.Exists(path); i++)
                Thread.Sleep(100);
            Environment.SetEnvironmentVariable("MINERIA_HID_DEVICE", path);
        }

        public string[] Lines
        {
            // Trim strips carriage returns and spaces; the split also yields an empty last entry
            // after the final newline.
            get { lock (output) return output.ToString().Split('\n').Select(line => line.Trim()).ToArray(); }
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("MINERIA_HID_DEVICE", null);
            process.Kill();
            File.Delete(path);
        }
    }

    public class BootloaderTests
    {
        internal static readonly string[] Firmware = {
            ":020000040000FA",
            ":10280000000102030405060708090A0B0C0D0E0F50",
            ":10281000101112131415161718191A1B1C1D1E1F40",
            ":0428A800DEADBEEFF4", // starts on the fourth 56-byte packet
            ":00000001FF" };

        internal static string HexFile(params string[] lines)
        {
            // GetTempFileName creates an empty file, which WriteAllLines then overwrites.
            string file = Path.GetTempFileName();
            File.WriteAllLines(file, lines);
            return file;
        }

        private static void waitForEnd(UsbHidBootloader bootloader)
        {
            // Polls up to 200 × 50 ms, ten seconds, and returns quietly on timeout, leaving the
            // assertions to fail.
            for (int i = 0; i < 200 && !bootloader.Status.FaultOccured && bootloader.Status.Step != UsbHidBootloader.Step.Finished; i++)
                Thread.Sleep(50);
        }

        [Fact]
        public void RestartInBootloaderModeMakesTheBootloaderAnswer()
        {
            using (new StandIn())
            {
                DigiSkyBootloader application = new DigiSkyBootloader();
                Assert.False(application.CheckRightDevice());
                bool lost = false;
                application.ConnectionLost += delegate { lost = true; };
                application.RestartInBootloaderMode();
                // The restart raises ConnectionLost on the old object, so a new object is used for
                // the next check.
                Assert.True(lost);
                Assert.True(new DigiSkyBootloader().CheckRightDevice());
            }
        }

        [Fact]
        public void UpdateProgramsVerifiesAndResets()
        {
            using (StandIn device = new StandIn())
            {
                new DigiSkyBootloader().RestartInBootloaderMode();
                DigiSkyBootloader bootloader = new DigiSkyBootloader();
                string file = HexFile(Firmware);
                bootloader.StartAsyncFirmwareUpdate(file);
                waitForEnd(bootloader);
                Assert.Equal(UsbHidBootloader.Step.Finished, bootloader.Status.Step);
                Assert.True(bootloader.VerifyFirmware(file));
                // Different data at the same address must fail verification.
                Assert.False(bootloader.VerifyFirmware(HexFile(":0428A800000000002C")));
                bootloader.ResetDevice();
                Assert.False(new DigiSkyBootloader().CheckRightDevice());

                // All-0xFF packets at 0x141C and 0x1438 are skipped.
                Assert.Equal(new[] { "0x05 program address 0x1400 size 56", "0x05 program address 0x1454 size 56" },
                    device.Lines.Where(line => line.StartsWith("0x05")));
                Assert.Contains("0x08 reset, application mode", device.Lines);
            }
        }

        [Theory]
        [InlineData(":0400", "Invalid record in line 1")]
        [InlineData(":04000000AA", "Invalid record length in line 1")]
        [InlineData(":01000000AA00", "Checksum error in line 1")]
        [InlineData(":00000004FC", "Invalid extended address record in line 1")]
        [InlineData(":020000040010EA\n:01000000AA55", "Address out of range in line 2")]
        [InlineData(":01000000AA55FF", null)] // the checksum is the byte right after the data
        public void UpdateReportsParserErrors(string records, string message)
        {
            DigiSkyBootloader bootloader = new DigiSkyBootloader();
            // Splitting on '\n' turns one inline string into file lines, so the line numbers in
            // the messages count from the first record.
            bootloader.StartAsyncFirmwareUpdate(HexFile(records.Split('\n')));
            waitForEnd(bootloader);
            // A null message marks the case that must succeed with an empty message.
            Assert.Equal(message != null, bootloader.Status.FaultOccured);
            Assert.Equal(message ?? "", bootloader.Status.Message);
        }
    }
}
