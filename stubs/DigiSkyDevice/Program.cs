// Stand-in for the DigiSky USB HID device, for machines that have none; not its firmware.
// "mono DigiSkyDevice.exe PATH" makes PATH a link to a raw pseudo-terminal that takes the 65-byte
// requests of Mineria.UsbHidBootloader (byte 0 the report ID, byte 1 the command) and answers with
// 64-byte reports. Application mode answers "@R1\r\n" and enters bootloader mode; bootloader mode
// keeps a 1 MiB memory for status (0x02), erase (0x04), program (0x05), read (0x07) and reset (0x08).
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace DigiSkyDevice
{
    public static class Program
    {
        [DllImport("libc")] private static extern int grantpt(int fd);
        [DllImport("libc")] private static extern int unlockpt(int fd);
        [DllImport("libc")] private static extern IntPtr ptsname(int fd);
        [DllImport("libc")] private static extern int symlink(string target, string path);

        // Kept open, so that the host can close and reopen PATH.
        private static FileStream slaveKeptOpen;

        public static void Main(string[] args)
        {
            FileStream master = new FileStream("/dev/ptmx", FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
            int fd = master.SafeFileHandle.DangerousGetHandle().ToInt32();
            grantpt(fd);
            unlockpt(fd);
            string slave = Marshal.PtrToStringAnsi(ptsname(fd));
            Process.Start("stty", "-F " + slave + " raw -echo").WaitForExit();
            slaveKeptOpen = new FileStream(slave, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
            File.Delete(args[0]);
            symlink(slave, args[0]);
            Console.WriteLine("DigiSky stand-in on " + args[0] + " (" + slave + "), application mode");

            bool bootloader = false;
            byte[] memory = new byte[1 << 20];
            byte[] request = new byte[65];
            while (true)
            {
                for (int received = 0; received < request.Length; )
                    received += master.Read(request, received, request.Length - received);
                byte[] answer = new byte[64];
                int address = request[2] | request[3] << 8 | request[4] << 16 | request[5] << 24;
                int size = request[6];
                if (!bootloader)
                {
                    string text = Encoding.ASCII.GetString(request, 1, 64).TrimEnd('\0');
                    Console.WriteLine("application mode: " + (text == "@R1\r\n" ? "@R1, bootloader mode" : "no answer"));
                    if (text != "@R1\r\n")
                        continue;
                    Array.Copy(request, 1, answer, 0, 64);
                    bootloader = true;
                }
                else if (request[1] == 0x02)
                {
                    Console.WriteLine("0x02 status");
                    answer[0] = 0x02;
                }
                else if (request[1] == 0x04)
                {
                    Console.WriteLine("0x04 erase");
                    for (int i = 0; i < memory.Length; i++)
                        memory[i] = 0xFF;
                    continue;
                }
                else if (request[1] == 0x05)
                {
                    Console.WriteLine("0x05 program address 0x{0:X4} size {1}", address, size);
                    Array.Copy(request, 65 - size, memory, address * 2, size);
                    continue;
                }
                else if (request[1] == 0x07)
                {
                    Console.WriteLine("0x07 read address 0x{0:X4} size {1}", address, size);
                    Array.Copy(request, 1, answer, 0, 8);
                    Array.Copy(memory, address * 2, answer, 64 - size, size);
                }
                else
                {
                    Console.WriteLine("0x{0:X2} {1}", request[1], request[1] == 0x08 ? "reset, application mode" : "unknown, no answer");
                    bootloader = request[1] != 0x08;
                    continue;
                }
                master.Write(answer, 0, answer.Length);
                master.Flush();
            }
        }
    }
}
