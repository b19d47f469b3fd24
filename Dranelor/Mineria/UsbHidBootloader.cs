/*
 * Flashes firmware over USB HID: it parses an Intel HEX file into a 1 MiB image, erases the
 * device, writes the image in 56-byte packets from byte offset 0x2800 up, then reads those packets
 * back and compares them. Every command is a report whose byte 0 is a register and byte 1 a
 * command code. The public Status field holds progress, step and fault state, and the async entry
 * runs the erase, write and verify sequence on another thread while callers read Status.
 */
using System;
using System.IO;

namespace Mineria
{
    public abstract class UsbHidBootloader : UsbHidConnector
    {
        #region FIELDS

        /// <summary>
        /// Percentage is a fraction below 1, not a percent.
        /// </summary>
        public StatusStruct Status;

        #endregion

        public UsbHidBootloader(string deviceId) : base(deviceId)
        {
            Status.FaultOccured = false;
            Status.Message = "";
            Status.Percentage = 0d;
            Status.Step = Step.Idle;
        }

        // METHODS
        #region public

        // EraseFirmware/()
        public void DeleteFirmware()
        {
            // A zeroed 65-byte report carrying command 0x04 and no payload; no reply is read.
            byte[] msg = new byte[65];
            for (int i = 0; i < 65; i++)
                msg[i] = 0x0;
            msg[0] = 0x00; // register
            msg[1] = 0x04; // command (delete firmware)

            WriteBytes(msg, (uint)msg.GetLength(0));
        }

        public void ResetDevice()
        {
            // Sends command 0x08, then reads one reply and discards it.
            byte[] msg = new byte[BufferLength];
            int i = 0;
            for (i = 0; i < 65; i++)
                msg[i] = 0x0;
            msg[0] = 0x00; // register
            msg[1] = 0x08; // command (start/reset)

            WriteBytes(msg, (uint)msg.GetLength(0));

            // Flush buffer
            i = 0;
            for (i = 0; i < 65; i++)
                msg[i] = 0x0;
            msg = ReadBytes();
        }

        public bool DownloadFirmware(string filename)
        {
            // Parse firmware file
            Status.Step = Step.Program;
            int max = 0, min = int.MaxValue;
            // Every byte the file does not set stays 0xFF. max is the end of the highest record.
            byte[] data = parseFirmwareFile(filename, ref max, ref min);
            // Writing starts at byte offset 0x2800 (10240), so image bytes below it are never
            // sent; if max is at most 0x2800 nothing is written and true is returned.
            int sentBytes = 0x2800;
            int packetSize = 56;

            byte[] msg = new byte[BufferLength];
            int real_addr = 0;
            while (sentBytes < max)
            {
                Status.Percentage = (double)sentBytes / (double)max;
                // The device address is half the byte offset, split low byte first over bytes 2 to
                // 4: offset 0x2800 gives 0x1400, so bytes 2, 3 and 4 are 0x00, 0x14, 0x00.
                real_addr = sentBytes >> 1;
                msg[0] = 0x00;
                msg[1] = 0x05;
                msg[2] = (byte)(real_addr & 0xFF);
                msg[3] = (byte)((real_addr >> 8) & 0xFF);
                msg[4] = (byte)((real_addr >> 16) & 0xFF);
                msg[5] = 0x00;
                // Byte 6 is the payload length; the 9-byte header plus 56 bytes gives 65, filling
                // the report.
                msg[6] = (byte)packetSize;
                msg[7] = 0x00;
                msg[8] = 0x00;

                bool sendPacket = false;
                for (int i = 0; i < packetSize; i++)
                {
                    // Past the image end the payload is padded with 0xFF. A packet made only of
                    // 0xFF is not sent, so gaps in the HEX file cost no writes, but sentBytes
                    // still advances.
                    msg[9 + i] = (i + sentBytes < data.Length) ? data[i + sentBytes] : (byte)0xFF;
                    if (msg[9 + i] != 0xFF)
                        sendPacket = true;
                }

                if (sendPacket)
                    WriteBytes(msg, (uint)msg.GetLength(0));

                sentBytes += packetSize;
            }

            return true;
        }

        private byte[] parseFirmwareFile(string filename, ref int maxAddress, ref int minAddress)
        {
            Status.Step = Step.Parsing;

            // Reads the whole file at once; lines not starting with ':' are skipped.
            string[] mylines = File.ReadAllLines(filename);
            byte[] data = new byte[1048576];

            ushort extendedAddress = 0;
            for (int i = 0; i < data.GetLength(0); i++)
                data[i] = 0xff;
            int lineIndex = 0;
            while (lineIndex < mylines.GetLength(0))
            {
                Status.Percentage = (double)lineIndex / (double)mylines.GetLength(0);
                string line = mylines[lineIndex];

                if (line.Length > 0 && line[0] == ':')
                {
                    // 11 characters is the shortest record: colon, two count digits, four address
                    // digits, two type digits and two checksum digits.
                    if (line.Length < 11)
                        throw new InvalidDataException("Invalid record in line " + (lineIndex + 1));
                    byte count = Convert.ToByte(line.Substring(1, 2), 16);
                    if (line.Length < 11 + count * 2)
                        throw new InvalidDataException("Invalid record length in line " + (lineIndex + 1));
                    int address = Convert.ToByte(line.Substring(3, 2), 16);
                    address <<= 8;
                    address |= Convert.ToByte(line.Substring(5, 2), 16);
                    byte rectype = Convert.ToByte(line.Substring(7, 2), 16);
                    byte[] bytes = new byte[count];
                    for (int i = 0; i < count; i++)
                        bytes[i] = Convert.ToByte(line.Substring(i * 2 + 9, 2), 16);
                    byte checksum = Convert.ToByte(line.Substring(9 + count * 2, 2), 16);

                    // All field bytes plus the checksum must sum to zero in the low byte. For
                    // :0300300002337A1E, 0x03+0x00+0x30+0x00+0x02+0x33+0x7A = 0xE2, and adding
                    // 0x1E gives 0x100, low byte 0.
                    int sum = count + ((address >> 8) & 0xFF) + (address & 0xFF) + rectype + checksum;
                    for (int i = 0; i < count; i++)
                        sum += bytes[i];
                    if ((sum & 0xFF) != 0)
                        throw new InvalidDataException("Checksum error in line " + (lineIndex + 1));

                    if (rectype == 4)
                    {
                        if (count < 2)
                            throw new InvalidDataException("Invalid extended address record in line " + (lineIndex + 1));
                        // Only bytes[1] is kept, as bits 16 to 23 of later addresses, so after
                        // :020000040001F9 a record at 0x0010 lands at 0x010010.
                        extendedAddress = bytes[1];
                    }
                    else
                    {
                        // Every record type other than 4 reaches here, so a zero-length
                        // end-of-file record writes nothing but can still lower minAddress.
                        address |= (extendedAddress << 16) & 0x00FF0000;

                        // The image is 1048576 bytes (0x100000), so a record ending past it throws
                        // rather than indexing out of range.
                        if (address + count > data.Length)
                            throw new InvalidDataException("Address out of range in line " + (lineIndex + 1));

                        if (address + count > maxAddress)
                            maxAddress = address + count;
                        if (address < minAddress)
                            minAddress = address;
                        for (int i = 0; i < count; i++)
                            data[address + i] = bytes[i];
                    }
                }

                lineIndex++;
            }

            return data;
        }

        public bool VerifyFirmware(string filename)
        {
            int max = 0, min = int.MaxValue;
            byte[] data = parseFirmwareFile(filename, ref max, ref min);
            // Set after parsing, because parseFirmwareFile switches Step to Parsing.
            Status.Step = Step.Verify;
            // Reads back the packets DownloadFirmware sends, all-0xFF ones included.
            int readBytes = 0x2800;
            int packetSize = 56;

            byte[] msg = new byte[BufferLength];
            int real_addr = 0;
            while (readBytes < max)
            {
                Status.Percentage = (double)readBytes / (double)max;
                real_addr = readBytes >> 1;
                msg[0] = 0x00;
                msg[1] = 0x07; // command (read)
                msg[2] = (byte)(real_addr & 0xFF);
                msg[3] = (byte)((real_addr >> 8) & 0xFF);
                msg[4] = (byte)((real_addr >> 16) & 0xFF);
                // Bytes 5, 7 and 8 are never set here, so they stay 0 from the new array.
                msg[6] = (byte)packetSize;
                WriteBytes(msg, (uint)msg.GetLength(0));

                // The answer holds the data in bytes 9 to 64.
                byte[] answer = ReadBytes();
                // A reply shorter than 65 bytes, or any mismatch, ends verification at once with
                // false; bytes the file left unset must read back as 0xFF.
                if (answer.GetLength(0) < 9 + packetSize)
                    return false;
                for (int i = 0; i < packetSize; i++)
                {
                    byte expected = (i + readBytes < data.Length) ? data[i + readBytes] : (byte)0xFF;
                    if (answer[9 + i] != expected)
                        return false;
                }

                readBytes += packetSize;
            }

            return true;
        }

        /// <summary>
        /// Sends command 0x02 and returns the reply exactly as read.
        /// </summary>
        public byte[] ReadStatus()
        {
            byte[] msg = new byte[65];
            int i = 0;
            for (i = 0; i < 65; i++)
                msg[i] = 0x0;
            msg[0] = 0x00; // register
            msg[1] = 0x02; // command (get status)

            WriteBytes(msg, (uint)msg.GetLength(0));

            // Flush buffer
            i = 0;
            for (i = 0; i < 65; i++)
                msg[i] = 0x0;
            msg = ReadBytes();

            return msg;
        }

        public bool CheckRightDevice()
        {
            byte[] msg = ReadStatus();
            // Any reply longer than 2 bytes counts as the right device; its content is not
            // inspected.
            return (msg.GetLength(0) > 2);
        }

        public struct StatusStruct
        {
            public double Percentage;
            public bool FaultOccured;
            public string Message;
            public Step Step;
        }

        public enum Step
        {
            Idle = 0,
            Parsing = 1,
            Erase = 2,
            Program = 3,
            Verify = 4,
            Finished = 5
        };

        #endregion


        // EVENT: PUBLIC methods in other Thread
        #region async

        public delegate void StringCallDelegate(string value);

        public void StartAsyncFirmwareUpdate(string filename)
        {
            StringCallDelegate del = CompleteFirmwareUpdate;
            // This runs the update on a thread-pool thread. Callers should poll Status to follow
            // progress; an exception from parsing or writing sets FaultOccured and Message.
            del.BeginInvoke(filename, delegate(IAsyncResult result)
            {
                try
                {
                    // EndInvoke rethrows an exception raised inside CompleteFirmwareUpdate, which
                    // is why it sits in the try.
                    del.EndInvoke(result);
                }
                catch (Exception ex)
                {
                    Status.Message = ex.Message;
                    Status.FaultOccured = true;
                }
            }, null);
        }

        public void CompleteFirmwareUpdate(string filename)
        {
            // Erase, write and verify run in this order, each of the last two parsing the file
            // again; Step becomes Finished only if none of them throws.
            DeleteFirmware();
            DownloadFirmware(filename);
            VerifyFirmware(filename);
            Status.Step = Step.Finished;
        }

        #endregion

    }
}
