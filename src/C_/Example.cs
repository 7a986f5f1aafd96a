/*
 * Runs a console test against a device through the elroLor API class. It counts attached devices,
 * prints each one's details, picks the first whose ID equals API.PHTEDKITUSB_VIDPID, and opens it.
 * It then reads the firmware version and device status, and derives a clock period from the
 * reported frequency to turn fixed time values into tick counts for a board setup and two rounds
 * of transmission and reception settings. Finally it takes a transponder through two start calls,
 * a segment and block selection and eight page reads, closes the port, and disposes the API object
 * in a finally block. All device calls go through Run with one of two reusable request objects
 * whose fields carry over from call to call.
 */
using System;
using elroLor;

namespace com.obsaria.cai.tedkit2
{
    class Example
    {
        /// <summary>
        /// Prints a nonzero status in decimal and as four hex digits and returns false; for example
        /// 10 prints "Error code 10(0x000A) returned.". Zero returns true with no output. Only the
        /// IO calls and the version and status calls use it; the later steps test StatusCode
        /// directly and print their own message.
        /// </summary>
        static bool evalStatus(ushort status)
        {
            if (status != 0)
            {
                Console.WriteLine("Error code " + status + "(0x" + status.ToString("X4") + ") returned.");
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Returns 1 on each failure that aborts and 0 only after the close succeeds. Failures of
        /// the version, status, board and timing steps are printed and the run continues.
        /// </summary>
        public static int Main(string[] args)
        {
            // Starts as null so the finally block can tell whether construction finished; if new
            // API() throws, dispose is skipped.
            API tedKit2 = null;

            try
            {
                tedKit2 = new API();

                // One IOData serves the count, info, open and close calls, so the Port set before
                // open is still in place for close.
                API.IOData data = new API.IOData();
                data.Function = API.Function.PHTEDKITIOFKT_GET_DEVICE_NUMBER;
                tedKit2.Run(API.Layer.PHTEDKITCOMPID_IO, data);
                if (!evalStatus(data.StatusCode))
                {
                    Console.WriteLine("Unable to retreive connected devices.");
                    return 1;
                }
                Console.WriteLine("Number of devices found: " + data.DeviceNum + "\n");

                // A count of zero ends the run here, since the info loop would have no index to
                // query.
                if (data.DeviceNum == 0)
                {
                    Console.WriteLine("No TED-Kit-2 detected, tests aborted.");
                    return 1;
                }

                // Defaults to 0 but is only used after deviceIsPresent confirms a match.
                ushort port = 0;
                Boolean deviceIsPresent = false;
                data.Function = API.Function.PHTEDKITIOFKT_GET_DEVICE_INFODETAIL;
                // The bound is read from data on every pass, the same object passed to each info
                // call.
                for (ushort i = 0; i < data.DeviceNum; i++)
                {
                    data.Port = i;
                    tedKit2.Run(API.Layer.PHTEDKITCOMPID_IO, data);
                    // A failed info call is reported and skipped, and the loop moves to the next
                    // index.
                    if (evalStatus(data.StatusCode))
                    {
                        Console.WriteLine("No           : {0}", i);
                        Console.WriteLine("Flags        : {0}", data.Flags);
                        Console.WriteLine("Type         : {0}", data.Type);
                        Console.WriteLine("DeviceID     : {0:X}", data.ID);
                        Console.WriteLine("LocID        : {0}", data.LocId);
                        Console.WriteLine("SerialNumber : {0}", API.toString(data.SerialNumber));
                        Console.WriteLine("Description  : {0}", API.toString(data.Description));
                        // Only the first index whose ID equals the constant is kept; later matches
                        // are printed but don't replace it. With matches at 1 and 3, port stays 1.
                        if ((data.ID == API.PHTEDKITUSB_VIDPID) && !deviceIsPresent)
                        {
                            deviceIsPresent = true;
                            port = i;
                        }
                    }
                    else
                    {
                        Console.WriteLine("Unable to retreive information for device #{0}", i);
                        Console.WriteLine();
                    }
                }

                if (!deviceIsPresent)
                {
                    Console.WriteLine("No OBSARIA TED-Kit-2 device found, test aborted.");
                    return 1;
                }
                Console.WriteLine("Device being used: #{0}", port);
                Console.WriteLine();

                Console.WriteLine("Open");
                data.Port = port;
                data.Function = API.Function.PHTEDKITIOFKT_OPEN;
                data.OpenMode = API.PHTEDKITIOFKT_NORMAL_OPERATION;
                tedKit2.Run(API.Layer.PHTEDKITCOMPID_IO, data);
                if (!evalStatus(data.StatusCode))
                {
                    Console.WriteLine("Unable to open device #{0}", port);
                    return 1;
                }

                // Shared by every later base and extension call. Fields a step doesn't set keep
                // the previous step's values, including Device and the contents of TxBuf1.
                API.BaseData baseData = new API.BaseData();

                Console.WriteLine();
                Console.WriteLine("GetFWVersion");
                baseData.Function = API.Function.PHTEDKITBASEAPIFKT_GETFWVERSION;
                tedKit2.Run(API.Layer.PHTEDKITCOMPID_BASEAPI, baseData);
                // A version failure is only reported through evalStatus; the run continues.
                if (evalStatus(baseData.StatusCode))
                {
                    Console.WriteLine("Firmware Code    : {0}", baseData.RxData1);
                    Console.WriteLine("Firmware Version : {0}.{1}", baseData.RxData2, baseData.RxData3);
                }

                // Starts at 1 so the period below stays finite when the status call fails:
                // clockPeriod is then 1e6 and every derived count, such as 10 / clockPeriod,
                // rounds to 0.
                int clockFrequency = 1;

                Console.WriteLine();
                Console.WriteLine(" get device status");
                baseData.Function = API.Function.PHTEDKITBASEAPIFKT_GETDEVICESTATUS;
                tedKit2.Run(API.Layer.PHTEDKITCOMPID_BASEAPI, baseData);
                if (!evalStatus(baseData.StatusCode))
                {
                    Console.WriteLine("Failure code: {0}", baseData.StatusCode);
                }
                else
                {
                    // RxBuf1 holds big-endian fields. Bytes 0–1 and 2–3 are 16-bit values, so
                    // 0x12, 0x34 gives 4660.
                    Console.WriteLine("μC memory free : {0}", (baseData.RxBuf1[0] << 8 | baseData.RxBuf1[1]));
                    Console.WriteLine("μc memory largest block free: {0}", (baseData.RxBuf1[2] << 8 | baseData.RxBuf1[3]));
                    // Bytes 4–5 form a raw 16-bit value that is multiplied by the fixed factor
                    // before printing.
                    Console.WriteLine("Supply Voltage : {0}", ((baseData.RxBuf1[4] << 8 | baseData.RxBuf1[5]) * 0.03255f));
                    // Bytes 6–9 form a 32-bit big-endian frequency in Hz; a first byte of 0x80 or
                    // more gives a negative int.
                    clockFrequency = (baseData.RxBuf1[6] << 24 | baseData.RxBuf1[7] << 16 | baseData.RxBuf1[8] << 8 | baseData.RxBuf1[9]);
                    Console.WriteLine("μC clock frequency : {0} Hz", clockFrequency);
                }
                // Length of one clock tick in microseconds (1e6 / Hz), so dividing a time N by it
                // gives ticks. At 48,000,000 Hz the period is about 0.0208 and 10 / clockPeriod is
                // 480. A frequency of 0 gives an infinite period, and every count becomes 0.
                Single clockPeriod = Convert.ToSingle((1.0E6 / clockFrequency));

                Console.WriteLine();
                Console.WriteLine("config the ABIC1 XBoard");
                // Sent to the extension layer with the board device constant. The Device value set
                // here stays on baseData for the base-layer timing calls that follow.
                baseData.Function = API.Function.PHTEDKITBASEAPIFKT_SETXBOARDCONFIG;
                baseData.Device = API.BaseStation.PHTEDKITEXTAPIDEVICE_ABIC1;
                baseData.TxData1 = 0;
                baseData.TxData2 = 0;
                baseData.TxData3 = 13;
                baseData.TxBuf1[0] = 1;
                // Bytes 1–4 hold the 10-microsecond tick count big-endian, so 480 is written as
                // 0x00, 0x00, 0x01, 0xE0. Convert.ToUInt32 rounds the float to the nearest
                // integer, ties to even, and throws OverflowException when the value is outside
                // the uint range.
                baseData.TxBuf1[1] = Convert.ToByte((Convert.ToUInt32(10 / clockPeriod) >> 24) & 0xFF);
                baseData.TxBuf1[2] = Convert.ToByte((Convert.ToUInt32(10 / clockPeriod) >> 16) & 0xFF);
                baseData.TxBuf1[3] = Convert.ToByte((Convert.ToUInt32(10 / clockPeriod) >> 8) & 0xFF);
                baseData.TxBuf1[4] = Convert.ToByte(Convert.ToUInt32(10 / clockPeriod) & 0xFF);
                baseData.TxBuf1[5] = 40;
                baseData.TxBuf1[6] = 20;
                baseData.TxBuf1[7] = 0x00;
                baseData.TxBuf1[8] = 0x07;
                baseData.TxBuf1[9] = 0x00;
                baseData.TxBuf1[10] = 0x00;
                baseData.TxBuf1[11] = 0x00;
                baseData.TxBuf1[12] = 0x00;
                tedKit2.Run(API.Layer.PHTEDKITCOMPID_EXTAPI, baseData);
                // A failure here is printed and the run goes on.
                if (baseData.StatusCode != 0)
                {
                    Console.WriteLine("failure code:  {0}", baseData.StatusCode);
                }
                else
                {
                    Console.WriteLine("config the ABIC1 XBoard OK");
                }
                Console.WriteLine();
                Console.WriteLine("Configuring the Data Transmission");
                // TxBuf1 takes four big-endian 32-bit tick counts for 48, 160, 224 and 288
                // microseconds at bytes 0–3, 4–7, 8–11 and 12–15. At 48 MHz these are 2304, 7680,
                // 10752 and 13824.
                baseData.Function = API.Function.PHTEDKITBASEAPIFKT_SETTRANSMISSIONPARAMS;
                baseData.TxData1 = 0;
                baseData.TxData2 = 0;
                baseData.TxData3 = 0;
                baseData.TxTime1 = 0;
                baseData.TxData4 = 0;
                baseData.TxTime2 = 0;
                baseData.TxData5 = 0;
                baseData.TxTime3 = 0;
                baseData.TxData6 = 0;
                baseData.TxData7 = 2;
                baseData.TxBuf1[0] = Convert.ToByte((Convert.ToUInt32(48 / clockPeriod) >> 24) & 0xFF);
                baseData.TxBuf1[1] = Convert.ToByte((Convert.ToUInt32(48 / clockPeriod) >> 16) & 0xFF);
                baseData.TxBuf1[2] = Convert.ToByte((Convert.ToUInt32(48 / clockPeriod) >> 8) & 0xFF);
                baseData.TxBuf1[3] = Convert.ToByte(Convert.ToUInt32(48 / clockPeriod) & 0xFF);
                baseData.TxBuf1[4] = Convert.ToByte((Convert.ToUInt32(160 / clockPeriod) >> 24) & 0xFF);
                baseData.TxBuf1[5] = Convert.ToByte((Convert.ToUInt32(160 / clockPeriod) >> 16) & 0xFF);
                baseData.TxBuf1[6] = Convert.ToByte((Convert.ToUInt32(160 / clockPeriod) >> 8) & 0xFF);
                baseData.TxBuf1[7] = Convert.ToByte(Convert.ToUInt32(160 / clockPeriod) & 0xFF);
                baseData.TxBuf1[8] = Convert.ToByte((Convert.ToUInt32(224 / clockPeriod) >> 24) & 0xFF);
                baseData.TxBuf1[9] = Convert.ToByte((Convert.ToUInt32(224 / clockPeriod) >> 16) & 0xFF);
                baseData.TxBuf1[10] = Convert.ToByte((Convert.ToUInt32(224 / clockPeriod) >> 8) & 0xFF);
                baseData.TxBuf1[11] = Convert.ToByte(Convert.ToUInt32(224 / clockPeriod) & 0xFF);
                baseData.TxBuf1[12] = Convert.ToByte((Convert.ToUInt32(288 / clockPeriod) >> 24) & 0xFF);
                baseData.TxBuf1[13] = Convert.ToByte((Convert.ToUInt32(288 / clockPeriod) >> 16) & 0xFF);
                baseData.TxBuf1[14] = Convert.ToByte((Convert.ToUInt32(288 / clockPeriod) >> 8) & 0xFF);
                baseData.TxBuf1[15] = Convert.ToByte(Convert.ToUInt32(288 / clockPeriod) & 0xFF);
                // As with the board step, a failure is printed and the run continues.
                tedKit2.Run(API.Layer.PHTEDKITCOMPID_BASEAPI, baseData);
                if (baseData.StatusCode != 0)
                {
                    Console.WriteLine("failure code:  {0}", baseData.StatusCode);
                }
                else
                {
                    Console.WriteLine("Configuring the Data Transmission OK");
                }
                Console.WriteLine();
                Console.WriteLine("Configuring the Data Reception");
                // TxTime1 and TxTime2 carry 1330 and 128 microseconds as ticks, 63840 and 6144 at
                // 48 MHz. TxBuf1 bytes 0–3 repeat the 128 count.
                baseData.Function = API.Function.PHTEDKITBASEAPIFKT_SETRECEPTIONPARAMS;
                baseData.TxData1 = 0;
                baseData.TxData2 = 1;
                baseData.TxTime1 = Convert.ToUInt32(1330 / clockPeriod);
                baseData.TxData3 = 0;
                baseData.TxData4 = 10;
                baseData.TxTime2 = Convert.ToUInt32(128 / clockPeriod);
                baseData.TxData5 = 0;
                baseData.TxBuf1[0] = Convert.ToByte((Convert.ToUInt32(128 / clockPeriod) >> 24) & 0xFF);
                baseData.TxBuf1[1] = Convert.ToByte((Convert.ToUInt32(128 / clockPeriod) >> 16) & 0xFF);
                baseData.TxBuf1[2] = Convert.ToByte((Convert.ToUInt32(128 / clockPeriod) >> 8) & 0xFF);
                baseData.TxBuf1[3] = Convert.ToByte(Convert.ToUInt32(128 / clockPeriod) & 0xFF);
                // Clears bytes 4 through 14. Byte 15 is not touched, so it keeps the low byte
                // written there by the transmission step.
                for (int i = 4; i < 15; i++)
                {
                    baseData.TxBuf1[i] = 0x00;
                }
                baseData.TxBuf2[0] = 85; // 0x55
                baseData.TxBuf2[1] = 64; // 0x40
                tedKit2.Run(API.Layer.PHTEDKITCOMPID_BASEAPI, baseData);
                if (baseData.StatusCode != 0)
                {
                    Console.WriteLine("failure code:  {0}", baseData.StatusCode);
                }
                else
                {
                    Console.WriteLine("Configuring the Data Reception OK");
                }
                Console.WriteLine();
                // Repeats the transmission and reception steps with the same values as the pair
                // above.
                Console.WriteLine("Configuring the Data Transmission");
                baseData.Function = API.Function.PHTEDKITBASEAPIFKT_SETTRANSMISSIONPARAMS;
                baseData.TxData1 = 0;
                baseData.TxData2 = 0;
                baseData.TxData3 = 0;
                baseData.TxTime1 = 0;
                baseData.TxData4 = 0;
                baseData.TxTime2 = 0;
                baseData.TxData5 = 0;
                baseData.TxTime3 = 0;
                baseData.TxData6 = 0;
                baseData.TxData7 = 2;
                baseData.TxBuf1[0] = Convert.ToByte((Convert.ToUInt32(48 / clockPeriod) >> 24) & 0xFF);
                baseData.TxBuf1[1] = Convert.ToByte((Convert.ToUInt32(48 / clockPeriod) >> 16) & 0xFF);
                baseData.TxBuf1[2] = Convert.ToByte((Convert.ToUInt32(48 / clockPeriod) >> 8) & 0xFF);
                baseData.TxBuf1[3] = Convert.ToByte(Convert.ToUInt32(48 / clockPeriod) & 0xFF);
                baseData.TxBuf1[4] = Convert.ToByte((Convert.ToUInt32(160 / clockPeriod) >> 24) & 0xFF);
                baseData.TxBuf1[5] = Convert.ToByte((Convert.ToUInt32(160 / clockPeriod) >> 16) & 0xFF);
                baseData.TxBuf1[6] = Convert.ToByte((Convert.ToUInt32(160 / clockPeriod) >> 8) & 0xFF);
                baseData.TxBuf1[7] = Convert.ToByte(Convert.ToUInt32(160 / clockPeriod) & 0xFF);
                baseData.TxBuf1[8] = Convert.ToByte((Convert.ToUInt32(224 / clockPeriod) >> 24) & 0xFF);
                baseData.TxBuf1[9] = Convert.ToByte((Convert.ToUInt32(224 / clockPeriod) >> 16) & 0xFF);
                baseData.TxBuf1[10] = Convert.ToByte((Convert.ToUInt32(224 / clockPeriod) >> 8) & 0xFF);
                baseData.TxBuf1[11] = Convert.ToByte(Convert.ToUInt32(224 / clockPeriod) & 0xFF);
                baseData.TxBuf1[12] = Convert.ToByte((Convert.ToUInt32(288 / clockPeriod) >> 24) & 0xFF);
                baseData.TxBuf1[13] = Convert.ToByte((Convert.ToUInt32(288 / clockPeriod) >> 16) & 0xFF);
                baseData.TxBuf1[14] = Convert.ToByte((Convert.ToUInt32(288 / clockPeriod) >> 8) & 0xFF);
                baseData.TxBuf1[15] = Convert.ToByte(Convert.ToUInt32(288 / clockPeriod) & 0xFF);
                tedKit2.Run(API.Layer.PHTEDKITCOMPID_BASEAPI, baseData);
                if (baseData.StatusCode != 0)
                {
                    Console.WriteLine("failure code:  {0}", baseData.StatusCode);
                }
                else
                {
                    Console.WriteLine("Configuring the Data Transmission OK");
                }
                Console.WriteLine();
                Console.WriteLine("Configuring the Data Reception");
                baseData.Function = API.Function.PHTEDKITBASEAPIFKT_SETRECEPTIONPARAMS;
                baseData.TxData1 = 0;
                baseData.TxData2 = 1;
                baseData.TxTime1 = Convert.ToUInt32(1330 / clockPeriod);
                baseData.TxData3 = 0;
                baseData.TxData4 = 10;
                baseData.TxTime2 = Convert.ToUInt32(128 / clockPeriod);
                baseData.TxData5 = 0;
                baseData.TxBuf1[0] = Convert.ToByte((Convert.ToUInt32(128 / clockPeriod) >> 24) & 0xFF);
                baseData.TxBuf1[1] = Convert.ToByte((Convert.ToUInt32(128 / clockPeriod) >> 16) & 0xFF);
                baseData.TxBuf1[2] = Convert.ToByte((Convert.ToUInt32(128 / clockPeriod) >> 8) & 0xFF);
                baseData.TxBuf1[3] = Convert.ToByte(Convert.ToUInt32(128 / clockPeriod) & 0xFF);
                for (int i = 4; i < 15; i++)
                {
                    baseData.TxBuf1[i] = 0x00;
                }
                baseData.TxBuf2[0] = 85; // 0x55
                baseData.TxBuf2[1] = 64; // 0x40
                tedKit2.Run(API.Layer.PHTEDKITCOMPID_BASEAPI, baseData);
                if (baseData.StatusCode != 0)
                {
                    Console.WriteLine("failure code:  {0}", baseData.StatusCode);
                }
                else
                {
                    Console.WriteLine("Configuring the Data Reception OK");
                }

                // TxTime1 and TxTime2 are overwritten with 240000 here, replacing the tick counts
                // left by the reception step; this value is not scaled by clockPeriod.
                Console.WriteLine("\nRunning transponder authentication sequence...\n");
                // Byte 0 carries 0 in this first start call; the second call puts 1 there and adds
                // four character bytes at 1–4.
                baseData.TxBuf1[0] = 0;
                baseData.TxTime1 = 240000;
                baseData.TxTime2 = 240000;
                baseData.Function = API.Function.PHTEDKITBASEAPIFKT_TRANSMITRECEIVE;
                baseData.Device = API.Transponder.PHTEDKITEXTAPIDEVICE_HITAG2;
                // State moves from WAIT (both start calls) to AUTHORIZED (the XMA call) to XMA
                // (block selection and page reads). Each of these steps returns 1 on a nonzero
                // status, so a later step never runs after an earlier one fails.
                baseData.State = API.State.PHTEDKITHITAG2STATE_WAIT;
                baseData.Command = API.Command.PHTEDKITHITAG2CMD_STARTAUTH;
                baseData.TxData1 = 0;
                baseData.TxData2 = 0;
                baseData.TxData5 = 2;
                tedKit2.Run(API.Layer.PHTEDKITCOMPID_EXTAPI, baseData);
                if (baseData.StatusCode != 0)
                {
                    Console.WriteLine("Unable to send authentication init, test aborted. Error code {0:x4}", baseData.StatusCode);
                    return 1;
                }
                // The first four reply bytes are combined big-endian and printed as eight hex
                // digits. A first byte of 0x80 or more gives a negative int, which x8 still prints
                // as its 32-bit pattern.
                int ide = (baseData.RxBuf1[0] << 24 | baseData.RxBuf1[1] << 16 | baseData.RxBuf1[2] << 8 | baseData.RxBuf1[3]);
                Console.WriteLine("transponder IDE: {0:x8}", ide);

                baseData.TxBuf1[0] = 1;
                // Convert.ToByte(char) stores each character's code, which must be below 256 or
                // the call throws.
                baseData.TxBuf1[1] = Convert.ToByte('M');
                baseData.TxBuf1[2] = Convert.ToByte('I');
                baseData.TxBuf1[3] = Convert.ToByte('K');
                baseData.TxBuf1[4] = Convert.ToByte('R');
                baseData.Function = API.Function.PHTEDKITBASEAPIFKT_TRANSMITRECEIVE;
                baseData.Device = API.Transponder.PHTEDKITEXTAPIDEVICE_HITAG2;
                baseData.State = API.State.PHTEDKITHITAG2STATE_WAIT;
                baseData.Command = API.Command.PHTEDKITHITAG2CMD_STARTAUTH;
                baseData.TxData1 = 0;
                baseData.TxData2 = 0;
                baseData.TxData5 = 2;
                tedKit2.Run(API.Layer.PHTEDKITCOMPID_EXTAPI, baseData);
                if (baseData.StatusCode != 0)
                {
                    Console.WriteLine("Unable to send authentication start, test aborted. Error code {0:x4}", baseData.StatusCode);
                    return 1;
                }
                // The mask keeps reply bytes 1–3 and drops byte 0, so bytes 0xAA, 0x12, 0x34, 0x56
                // print as 123456.
                Console.WriteLine("transponder password: {0:x6}", ((baseData.RxBuf1[0] << 24 | baseData.RxBuf1[1] << 16 | baseData.RxBuf1[2] << 8 | baseData.RxBuf1[3]) & 0xffffff));
                Console.WriteLine("authentication successful\n");

                Console.WriteLine("Reading transponder's memory pages 0...7 of block 0 of segment 1");
                baseData.TxBuf1[0] = 1; //segment nr 1
                baseData.Function = API.Function.PHTEDKITBASEAPIFKT_TRANSMITRECEIVE;
                baseData.Device = API.Transponder.PHTEDKITEXTAPIDEVICE_HITAG2;
                baseData.State = API.State.PHTEDKITHITAG2STATE_AUTHORIZED;
                baseData.Command = API.Command.PHTEDKITHITAG2CMD_XMA;
                baseData.TxData1 = 0;
                baseData.TxData2 = 0;
                baseData.TxData5 = 2;
                // From here on, unlike the setup steps, any nonzero status aborts the run with 1.
                tedKit2.Run(API.Layer.PHTEDKITCOMPID_EXTAPI, baseData);
                if (baseData.StatusCode != 0)
                {
                    Console.WriteLine("Unable to select memory segement #1, test aborted. Error code {0:x4}", baseData.StatusCode);
                    return 1;
                }
                baseData.TxBuf1[0] = 0; //block nr 0
                baseData.Function = API.Function.PHTEDKITBASEAPIFKT_TRANSMITRECEIVE;
                baseData.Device = API.Transponder.PHTEDKITEXTAPIDEVICE_HITAG2;
                baseData.State = API.State.PHTEDKITHITAG2STATE_XMA;
                baseData.Command = API.Command.PHTEDKITHITAG2CMD_SELBLOCK;
                baseData.TxData1 = 0;
                baseData.TxData2 = 0;
                baseData.TxData5 = 2;
                tedKit2.Run(API.Layer.PHTEDKITCOMPID_EXTAPI, baseData);
                if (baseData.StatusCode != 0)
                {
                    Console.WriteLine("Unable to select memory block #0, test aborted.Error code  {0:x4}", baseData.StatusCode);
                    return 1;
                }
                // The byte counter is written into TxBuf1[0] for each read, covering pages 0 to 7
                // of the block selected above. The first page that fails aborts the run, and its
                // number appears in the message.
                for (byte page = 0; page < 8; page++)
                {
                    baseData.TxBuf1[0] = page;
                    baseData.Function = API.Function.PHTEDKITBASEAPIFKT_TRANSMITRECEIVE;
                    baseData.Device = API.Transponder.PHTEDKITEXTAPIDEVICE_HITAG2;
                    baseData.State = API.State.PHTEDKITHITAG2STATE_XMA;
                    baseData.Command = API.Command.PHTEDKITHITAG2CMD_READPAGE;
                    baseData.TxData1 = 0;
                    baseData.TxData2 = 0;
                    baseData.TxData5 = 2;
                    tedKit2.Run(API.Layer.PHTEDKITCOMPID_EXTAPI, baseData);
                    if (baseData.StatusCode != 0)
                    {
                        Console.WriteLine("Unable to read page {0} of block #0 of segment #1,test aborted. Error code {1:x4}", page, baseData.StatusCode);
                        return 1;
                    }
                    // The first four reply bytes are printed as one big-endian 32-bit value in
                    // eight hex digits.
                    Console.WriteLine("page {0} := {1:x8}", page, (baseData.RxBuf1[0] << 24 | baseData.RxBuf1[1] << 16 | baseData.RxBuf1[2] << 8 | baseData.RxBuf1[3]));
                }

                Console.WriteLine();
                Console.WriteLine("Closing device #{0}.", port);
                // Port still holds the value set for open, since nothing after that step touched
                // data; only Function changes.
                data.Function = API.Function.PHTEDKITIOFKT_CLOSE;
                tedKit2.Run(API.Layer.PHTEDKITCOMPID_IO, data);
                // A close failure returns 1 even though all the test steps passed.
                if (!evalStatus(data.StatusCode))
                {
                    Console.WriteLine("Unable to close device #{0}.", port);
                    return 1;
                }
            }
            finally
            {
                // Runs on every exit, including early returns and exceptions. An early return
                // after open skips the close call, so dispose is the only cleanup on that path.
                if (tedKit2 != null)
                {
                    tedKit2.dispose();
                }
            }
            // Reached only when the close call returned status 0.
            return 0;
        }

    }
}
