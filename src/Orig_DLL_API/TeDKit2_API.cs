using System;
using System.Text;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace elroLor
{
    public class API
    {
        // internal API instance pointer for every new API interface instance
        private readonly IntPtr instance;

        #region API - Classes

        /// <summary>
        /// Sequential layout makes the field declaration order the native layout. Reordering,
        /// adding or retyping fields shifts every following field as seen by the native side. The
        /// field order here differs from the order in reset(); keep the declarations as they are.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public sealed class IOData //IO data structure that is used to communicate with FTDI chip hardware API
        {

            public void reset()
            {

                // Zero equals the field initializers' defaults: Function 0 is
                // PHTEDKITIOFKT_GET_DEVICE_NUMBER, StatusCode 0 is OK, and OpenMode 0 is normal
                // operation. A reset object therefore matches a new one.
                Function = 0;
                StatusCode = 0;
                OpenMode = 0;
                Port = 0;
                DeviceNum = 0;
                Flags = 0;
                Type = 0;
                ID = 0;
                LocId = 0;
                EESize = 0;

                // Clears exactly PHTEDKITIO_BUFSIZE (64) bytes per buffer. This relies on the
                // arrays keeping their declared size.
                Array.Clear(SerialNumber, 0, BufferSize.PHTEDKITIO_BUFSIZE);
                Array.Clear(EEData, 0, BufferSize.PHTEDKITIO_BUFSIZE);
                Array.Clear(Description, 0, BufferSize.PHTEDKITIO_BUFSIZE);
                FileInfo = "";
            }

            /// <summary>
            /// Initial values select the IO function that counts devices, with status OK and normal
            /// open mode.
            /// </summary>
            public ushort Function = API.Function.PHTEDKITIOFKT_GET_DEVICE_NUMBER; // Run API function
            public ushort StatusCode = ReturnCode.PHTEDKITSTATUS_OK;     // Return code of the API execution
            public ushort OpenMode = PHTEDKITIOFKT_NORMAL_OPERATION;     // Open device firmware in normal operation (0) or firmware update (1) mode 
            public ushort Port = 0;                                      // Number of the TeDKit2 device
            public uint DeviceNum = 0;                                   // Number of connected and recognized TeDKit2 device(s)
            public uint Flags = 0;                                       // Flags indicate USB devices with VID+PID 
            public uint Type = 0;                                        // Type of USB interface
            public uint ID = 0;                                          // API version / Device ID
            public uint LocId = 0;                                       // USB-location of the TeDKit2 device e.g. on wich USB port the device is connected
            public uint EESize = 0;                                      // Number of EE user area pages to read

            // Fixed char arrays for marshaling the char strings of structure IOData
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = BufferSize.PHTEDKITIO_BUFSIZE)]
            public byte[] SerialNumber = new byte[BufferSize.PHTEDKITIO_BUFSIZE]; // Serial number of TeDKit2 device or API
            /// <summary>
            /// Each ByValArray array must stay exactly SizeConst long. A shorter array makes
            /// marshaling throw. reset() also clears exactly that many elements, so a replaced
            /// array of a different length breaks it.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = BufferSize.PHTEDKITIO_BUFSIZE)]
            public byte[] Description = new byte[BufferSize.PHTEDKITIO_BUFSIZE]; // "PHTESTKIT2 A"..."PHTESTKIT2 D", "PHTESTKIT2 A- UNOPENED"... "PHTESTKIT2 D- UNOPENED"
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = BufferSize.PHTEDKITIO_BUFSIZE)]
            public byte[] EEData = new byte[BufferSize.PHTEDKITIO_BUFSIZE];      // Buffer of EE user area data to read
            /// <summary>
            /// Marshaled as a pointer to an ANSI string, not as an inline buffer. reset() sets ""
            /// rather than null so a string is always passed.
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            public string FileInfo = "";                                 // *Bin file name with path for firmware update
        }


        /// <summary>
        /// Sequential layout: the declaration order (Device, State, Command, Function, TxData1..8,
        /// StatusCode, ...) is the native layout. Device (ushort), then two bytes, then Function
        /// (ushort) must stay in this order and with these types.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public sealed class BaseData // Transssion data structure that is used to communication with TeDKit2 mainboard API
        {
            // Clears all fields and buffers of the data structure
            public void reset()
            {

                // Zero matches the initial values. Function 0 is PHTEDKITBASEAPIFKT_GETFWVERSION
                // and StatusCode 0 is OK.
                Device = 0;
                Function = 0;
                StatusCode = 0;
                State = 0;
                Command = 0;
                TxData1 = 0;
                TxData2 = 0;
                TxData3 = 0;
                TxData4 = 0;
                TxData5 = 0;
                TxData6 = 0;
                TxData7 = 0;
                TxData8 = 0;
                RxData1 = 0;
                RxData2 = 0;
                RxData3 = 0;
                RxData4 = 0;
                RxData5 = 0;
                RxData6 = 0;
                RxData7 = 0;
                RxData8 = 0;
                TxTime1 = 0;
                TxTime2 = 0;
                TxTime3 = 0;
                RxTime1 = 0;
                RxTime2 = 0;
                RxTime3 = 0;
                // The Tx and Rx buffers are 512 bytes each and the trace buffer is 4096 bytes.
                // Every clear uses the constant, not the array length, so all seven arrays must
                // keep their declared sizes.
                Array.Clear(TxBuf1, 0, BufferSize.PHTEDKITBASE_BUFSIZE);
                Array.Clear(TxBuf2, 0, BufferSize.PHTEDKITBASE_BUFSIZE);
                Array.Clear(TxBuf3, 0, BufferSize.PHTEDKITBASE_BUFSIZE);
                Array.Clear(RxBuf1, 0, BufferSize.PHTEDKITBASE_BUFSIZE);
                Array.Clear(RxBuf2, 0, BufferSize.PHTEDKITBASE_BUFSIZE);
                Array.Clear(RxBuf3, 0, BufferSize.PHTEDKITBASE_BUFSIZE);
                Array.Clear(TraceBuf, 0, BufferSize.PHTEDKITTRACE_BUFSIZE);
            }

            public ushort Device = 0;                                   //Device type to be used e.g. read/write base station
            public byte State = 0;                                      //Transponder state returned by device
            public byte Command = 0;                                    //Transponder Command
            /// <summary>
            /// The initial Function is 0, which is GETFWVERSION in the base layer.
            /// </summary>
            public ushort Function = API.Function.PHTEDKITBASEAPIFKT_GETFWVERSION; // TXRX Function to run according to chosen device
            public ushort TxData1 = 0;                                  // Tx data 1 (higher byte of Hitag PRO2 metapages)
            public ushort TxData2 = 0;                                  // Tx data 2	(control)
            public ushort TxData3 = 0;                                  // Tx data 3	(distance)
            public ushort TxData4 = 0;                                  // Tx data 4
            public ushort TxData5 = 0;                                  // Tx data 5
            public ushort TxData6 = 0;                                  // Tx data 6
            public ushort TxData7 = 0;                                  // Tx data 7
            public ushort TxData8 = 0;                                  // Tx data 8
            public ushort StatusCode = ReturnCode.PHTEDKITSTATUS_OK;    // Return code of TXRX function executing
            public ushort RxData1 = 0;                                  // Rx data 1
            public ushort RxData2 = 0;                                  // Rx data 2
            public ushort RxData3 = 0;                                  // Rx data 3
            public ushort RxData4 = 0;                                  // Rx data 4
            public ushort RxData5 = 0;                                  // Rx data 5
            public ushort RxData6 = 0;                                  // Rx data 6
            public ushort RxData7 = 0;                                  // Rx data 7
            public ushort RxData8 = 0;                                  // Rx data 8
            public uint TxTime1 = 0;                                    // Time stamp at transmission end of Tx data 1
            public uint TxTime2 = 0;                                    // Time stamp at transmission end of Tx data 2
            public uint TxTime3 = 0;                                    // Time stamp at transmission end of Tx data 3
            public uint RxTime1 = 0;                                    // Time stamp at transponder response of Rx data 1
            public uint RxTime2 = 0;                                    // Time stamp at transponder response of Rx data 2
            public uint RxTime3 = 0;                                    // Time stamp at transponder response of Rx data 3

            // Fixed char arrays for marshaling the char strings of structure BaseData
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = BufferSize.PHTEDKITBASE_BUFSIZE)]
            public byte[] TxBuf1 = new byte[BufferSize.PHTEDKITBASE_BUFSIZE]; // Tx data buffer 1 (plain protocol) with parity bits
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = BufferSize.PHTEDKITBASE_BUFSIZE)]
            public byte[] TxBuf2 = new byte[BufferSize.PHTEDKITBASE_BUFSIZE]; // Tx data buffer 2 (emulator command) with parity bits
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = BufferSize.PHTEDKITBASE_BUFSIZE)]
            public byte[] TxBuf3 = new byte[BufferSize.PHTEDKITBASE_BUFSIZE]; // Tx data buffer 3 (Hitag command) WITHOUT parity bits
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = BufferSize.PHTEDKITBASE_BUFSIZE)]
            public byte[] RxBuf1 = new byte[BufferSize.PHTEDKITBASE_BUFSIZE]; // Rx data buffer 1 (plain protocol) with parity WITHOUT parity bits
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = BufferSize.PHTEDKITBASE_BUFSIZE)]
            public byte[] RxBuf2 = new byte[BufferSize.PHTEDKITBASE_BUFSIZE]; // Rx data buffer 2 (emulator command) with parity WITHOUT parity bits
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = BufferSize.PHTEDKITBASE_BUFSIZE)]
            public byte[] RxBuf3 = new byte[BufferSize.PHTEDKITBASE_BUFSIZE]; // Rx data buffer 3 (Hitag response) WITHOUT parity bits
            // Trace buffer of all transponder responses in structure (Rx/Tx data 3) - can be used for debugging purpose
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = BufferSize.PHTEDKITTRACE_BUFSIZE)]
            public byte[] TraceBuf = new byte[BufferSize.PHTEDKITTRACE_BUFSIZE];
        }
        #endregion

        #region Constructor

        // Constructor to allocate the internal C++ memory for this API class instance
        public API()
        {
            // Each API object owns one native instance from here until dispose(). No finalizer is
            // defined, so only dispose() releases it. Call it once, after the last Run.
            instance = mirezaApiInt_Alloc();
        }
        #endregion

        #region API Constants

        /* Tx Data 2 and Tx Data 3 order differs according to the Transponders´s modes:
         * Hitag2, HitagPro and Hitag3:
         * Tx Data 2 - Control: Data Encoding Mode and Device Number (black ish write commands)
         * Tx Data 3 - Distance: Distance of 2 Bytes of control bytes
         * 
         * HitagPro2:
         * Tx Data 2 - Distance
         * Tx Data 3 - Control: Data Encoding Mode and Device Number (black ish write commands) 
        */

        public const ushort PHTEDKITIOFKT_NORMAL_OPERATION = 0x0000;// Open device firmware in normal operation mode
        /// <summary>
        /// Value for IOData.OpenMode. It selects the mode in which the device firmware is opened;
        /// FileInfo gives the update file.
        /// </summary>
        public const ushort PHTEDKITIOFKT_FIRMWARE_UPDATE = 0x0001; // Open device firmware in download mode

        /// <summary>
        /// Compared against IOData.Flags.
        /// </summary>
        public const uint PHTEDKITUSB_VIDPID = 0x0403BA18;          // Flag for USB devices with VID+PID
        #endregion

        #region API low layer function - IMPORT HANDLE
        // Allocate an new C++ API instance
        [DllImport("tk2d", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr mirezaApiInt_Alloc();


        // TeDKit2 low layer DLL import function: Ask IO chip hardware layer function, e.g. get device information
        [DllImport("tk2d", CallingConvention = CallingConvention.Cdecl)]
        private static extern ushort mirezaApiInt_Run([In] IntPtr inst , [In] ushort comp, [In, Out] API.IOData param);

        /// <summary>
        /// Second overload of the same entry point, chosen by the static parameter type in Run. The
        /// native side reads whichever structure layout matches comp.
        /// </summary>
        [DllImport("tk2d", CallingConvention = CallingConvention.Cdecl)]
        private static extern ushort mirezaApiInt_Run([In] IntPtr inst, [In] ushort comp, [In, Out] API.BaseData param);

        // Dispose an existing C++ API instance
        [DllImport("tk2d", CallingConvention = CallingConvention.Cdecl)]
        private static extern void mirezaApiInt_Destroy(IntPtr instance);
        #endregion

        #region API Methods

        // TeDKit2 API high layer function: Ask selectance form layer and TXRX data
        public ushort Run([In] ushort comp, [In, Out] Object param)
        {
            // The layer ID alone picks the native overload. Only the IO layer expects an IOData;
            // every other ID, including unknown ones, casts param to BaseData. A mismatched object
            // throws InvalidCastException here, before any native call is made.
            if (comp == API.Layer.PHTEDKITCOMPID_IO) return mirezaApiInt_Run(instance, comp, (API.IOData)param);
            else return mirezaApiInt_Run(instance, comp, (API.BaseData)param);
        }

        // TeDKit2 API high layer function: Clear all memory instances allocated above and close open device and reset
        public void dispose()
        {
            // Releases the native instance allocated in the constructor. The readonly handle is
            // not cleared, so this object must not be used for Run afterwards.
            mirezaApiInt_Destroy(instance);
        }
        #endregion

        #region API EXTRA Methods
        // Prepare char array to be passed for the status message as Unicode string
        public static String toString(byte[] text)
        {
            int countLength = 0;

            // The count stops at the first 0x00. If the buffer has no terminator, the full array
            // length is used. A null array throws here.
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] != 0) //Count the string until null terminated character 0x00
                    countLength++;
                else break;
            }
            // Convert.ToChar maps each byte to the char with the same code (0..255), so the result
            // is a byte-per-char string with no decoding. The whole array is converted, but only
            // the first countLength chars are kept. For example, {0x41, 0x42, 0x00, 0x43} gives
            // "AB".
            return new String(Array.ConvertAll<byte, char>(text, Convert.ToChar), 0, countLength);
        }
        #endregion

        public static class BaseStation
        {
            /// <summary>
            /// BaseStation (0..2), Transponder (3, 4, 5, 9, 11, 12) and VirtualDevice (6, 7, 8, 10)
            /// share one Device number space with no duplicates, covering 0..12. A new ID must not
            /// reuse any of these.
            /// </summary>
            public const ushort PHTEDKITEXTAPIDEVICE_ABIC1 = 0;         // Base station device ID
            public const ushort PHTEDKITEXTAPIDEVICE_ABIC2 = 1;         // Base station device ID
            public const ushort PHTEDKITEXTAPIDEVICE_LOPSTER= 2;        // Base station device ID
        }
        /// <summary>
        /// Encoding selectors 0..6.
        /// </summary>
        public static class BodyDataEncoding
        {
            public const ushort PHTEDKITCODING_MANCHESTER = 0;
            public const ushort PHTEDKITCODING_CDP = 1;
            public const ushort PHTEDKITCODING_BPLM = 2;
            public const ushort PHTEDKITCODING_FREEWAVE = 3;
            public const ushort PHTEDKITCODING_ANALOG = 4;
            public const ushort PHTEDKITCODING_PLAIN = 5;
            public const ushort PHTEDKITCODING_GPIO = 6;

        }
        /// <summary>
        /// These sizes are used both as the marshaling SizeConst and as the clear length in
        /// reset(). Changing one here changes the native layout of IOData or BaseData.
        /// </summary>
        public static class BufferSize
        {
            /* Definition of RX and TX data struct buffer sizes of 512 Bytes and trace buffer size of 4096 Bytes */
            public const ushort PHTEDKITTRACE_BUFSIZE = 4096;
            public const ushort PHTEDKITBASE_BUFSIZE = 512;

            /* Definition of IO data struct data exchange of 64 Bytes*/
            public const ushort PHTEDKITIO_BUFSIZE = 64;
        }
        public static class Command
        {
            /// <summary>
            /// A leading zero does not make a C# literal octal: 024 is decimal 24 and 016 is 16.
            /// Several commands share a value (e.g. STARTAUTH and READPAGE are both 24), so a byte
            /// cannot be mapped back to a single name, and these constants cannot all appear as
            /// cases in one switch.
            /// </summary>
            public const byte PHTEDKITHITAG2CMD_STARTAUTH = 024;          // Common Hitag 2 Chipset Commands
            public const byte PHTEDKITHITAG2CMD_READPAGE = 024;
            public const byte PHTEDKITHITAG2CMD_READPAGEINV = 008;
            public const byte PHTEDKITHITAG2CMD_WRITEPAGE = 016;
            public const byte PHTEDKITHITAG2CMD_HALT = 001;
            public const byte PHTEDKITHITAG2CMD_GETIDE64 = 214;
            public const byte PHTEDKITHITAG2CMD_XMAWAIT = 000;
            public const byte PHTEDKITHITAG2CMD_XMACFG = 020;
            public const byte PHTEDKITHITAG2CMD_TEST = 015;
            public const byte PHTEDKITHITAG2CMD_XMA = 000;
            public const byte PHTEDKITHITAG2CMD_SELBLOCK = 008;
            public const byte PHTEDKITHITAG2CMD_READCFG = 008;
            public const byte PHTEDKITHITAG2CMD_WRITECFGM = 016;
            public const byte PHTEDKITHITAG2CMD_WRITECFGS = 024;
            public const byte PHTEDKITHITAG2CMD_THASHINIT = 000;
            public const byte PHTEDKITHITAG2CMD_THASHGET = 001;
            public const byte PHTEDKITHITAG2CMD_TWRITEPAGE = 016;
            public const byte PHTEDKITHITAG2CMD_TREADPAGE = 024;
            public const byte PHTEDKITHITAG2CMD_TGETCFG = 003;
            public const byte PHTEDKITHITAG2CMD_REFRESH = 0x55;
            public const byte PHTEDKITHITAG2CMD_SOFTRESET = 0xAA;
            public const byte PHTEDKITHITAG2CMD_BATTTEST = 0x11;
            public const byte PHTEDKITHITAG2CMD_BUTTONTEST = 0x12;
            public const byte PHTEDKITHITAG2CMD_SETXON = 0x13;
            public const byte PHTEDKITHITAG2CMD_SETDOUT = 0x14;
            public const byte PHTEDKITHITAG2CMD_SETLED = 0x15;
            public const byte PHTEDKITHITAG2CMD_RESETALL = 0x16;
            public const byte PHTEDKITHITAG2CMD_XMAPLUS = 007;
            public const byte PHTEDKITHITAG2CMD_INCBLKPTR = 004;
            public const byte PHTEDKITHITAG2CMD_DECBLKPTR = 005;
            public const byte PHTEDKITHITAG2CMD_INITBLKPTR = 006;

            public const byte PHTEDKITHITAG3CMD_STARTAUTH = 28;           // Common Hitag 3 Chipset & Hitag 2 Downwards-Compatibility Commands
            public const byte PHTEDKITHITAG3CMD_XMAWAIT = 8;
            public const byte PHTEDKITHITAG3CMD_XMACFG = 29;
            public const byte PHTEDKITHITAG3CMD_USER = 16;
            public const byte PHTEDKITHITAG3CMD_TEST = 31;
            public const byte PHTEDKITHITAG3CMD_GETIDE64 = 208;

            public const byte PHTEDKITHITAGAESCMD_STARTAUTH250 = 30;      // Common Hitag AES Chipset Commands
            public const byte PHTEDKITHITAGAESCMD_STARTAUTH500 = 001;
            public const byte PHTEDKITHITAGAESCMD_GETIDE64 = 209;
            public const byte PHTEDKITHITAGAESCMD_TAESINIT = 212;
            public const byte PHTEDKITHITAGAESCMD_TAESGET = 213;

            public const byte PHTEDKITHITAGPROCMD_GETIDE = 3;             // Common Hitag PRO Chipset Commands
            public const byte PHTEDKITHITAGPROCMD_AUTHENT = 192;          // e.g. used extended ID in TeDSoft4 for generic mode 
            public const byte PHTEDKITHITAGPROCMD_PLAIN = 0;              // TeDSoft4 controls for plain and cipher mode
            public const byte PHTEDKITHITAGPROCMD_CFG = 255;
            public const byte PHTEDKITHITAGPROCMD_USER = 64;
            public const byte PHTEDKITHITAGPROCMD_TEST = 170;

            public const byte PHTEDKITHITAGPROCMD_SEQINC = 204;
            public const byte PHTEDKITHITAGPROCMD_SELBLOCK = 216;
            /// <summary>
            /// 00 is decimal 0, the same value as PHTEDKITHITAGPROCMD_PLAIN and TAESINIT. The
            /// meaning of the value depends on the State the command is sent in.
            /// </summary>
            public const byte PHTEDKITHITAGPROCMD_READPAGE = 00;
            public const byte PHTEDKITHITAGPROCMD_WRITEPAGE = 128;
            public const byte PHTEDKITHITAGPROCMD_READBYTE = 32;
            public const byte PHTEDKITHITAGPROCMD_WRITEBYTE = 160;
            public const byte PHTEDKITHITAGPROCMD_TAESINIT = 000;
            public const byte PHTEDKITHITAGPROCMD_TAESGET = 159;
            public const byte PHTEDKITHITAGPROCMD_TREADBYTE = 60;
            public const byte PHTEDKITHITAGPROCMD_TWRITEBYTE = 188;
            /// <summary>
            /// 096 is decimal 96 and 064 is decimal 64. The leading zeros do not change the value.
            /// </summary>
            public const byte PHTEDKITHITAGPROCMD_THASHINIT = 096;
            public const byte PHTEDKITHITAGPROCMD_THASHGET = 255;
            public const byte PHTEDKITHITAGPROCMD_TGETCFG = 064;
            public const byte PHTEDKITHITAGPROCMD_REFRESH = 0x55;
            public const byte PHTEDKITHITAGPROCMD_SOFTRESET = 0xAB;
            public const byte PHTEDKITHITAGPRO2CMD_WRITEDIST = 224;
            public const byte PHTEDKITHITAGPRO2CMD_READDISTN = 96;
            public const byte PHTEDKITHITAGPRO2CMD_READMPAGE = 80;
            public const byte PHTEDKITHITAGPRO2CMD_SEQINC32 = 210;
            public const byte PHTEDKITHITAGPRO2CMD_GETIDE64 = 211;
        }
        /// <summary>
        /// Function values are only unique within one layer and device. 0 means PKEPOLLENABLE,
        /// HITAG2CRYPTOINIT, GETFWVERSION or GET_DEVICE_NUMBER depending on the Layer ID passed to
        /// Run and the Device field.
        /// </summary>
        public static class Function
        {
            //Extension API Base Station Functions
            public const ushort PHTEDKITEXTAPIFKT_PKEPOLLENABLE = 0;  // Run API Function
            public const ushort PHTEDKITEXTAPIFKT_PKEPOLLIDE = 1;     // Run API Function
            public const ushort PHTEDKITEXTAPIFKT_PKEPOLLMUTE = 2;    // Run API Function
            public const ushort PHTEDKITEXTAPIFKT_PKEAUTHENT = 3;     // Run API Function
            public const ushort PHTEDKITEXTAPIFKT_PKERSSISINGLE = 4;  // Run API Function
            public const ushort PHTEDKITEXTAPIFKT_PKERSSIALL = 5;     // Run API Function
            public const ushort PHTEDKITEXTAPIFKT_PKEREADVBAT = 6;    // Run API Function
            public const ushort PHTEDKITEXTAPIFKT_PKEREADEEPROM = 7;  // Run API Function
            public const ushort PHTEDKITEXTAPIFKT_PKEWRITEEEPROM = 8; // Run API Function

            //Extension API Crypto Functions
            public const ushort PHTEDKITEXTAPIFKT_HITAG2CRYPTOINIT = 0; // Run API Function
            public const ushort PHTEDKITEXTAPIFKT_HITAG2CRYPTOOPERATION = 1; // Run API Function
            public const ushort PHTEDKITEXTAPIFKT_HITAG3CRYPTOINIT = 0; // Run API Function
            public const ushort PHTEDKITEXTAPIFKT_HITAG3CRYPTOOPERATION = 1; // Run API Function
            public const ushort PHTEDKITEXTAPIFKT_AESCRYPTOINIT = 0; // Run API Function
            public const ushort PHTEDKITEXTAPIFKT_AESCRYPTOOPERATION = 1; // Run API Function

            //Base Functions
            public const ushort PHTEDKITBASEAPIFKT_GETFWVERSION = 0; // Run API Function
            public const ushort PHTEDKITBASEAPIFKT_RESETMAINBOARD = 1; // Run API Function
            public const ushort PHTEDKITBASEAPIFKT_GETDEVICESTATUS = 2; // Run API Function
            public const ushort PHTEDKITBASEAPIFKT_SETLEDSTATES = 3; // Run API Function
            public const ushort PHTEDKITBASEAPIFKT_GETLEDSTATES = 4; // Run API Function
            public const ushort PHTEDKITBASEAPIFKT_GETBUTTONSTATES = 5; // Run API Function
            public const ushort PHTEDKITBASEAPIFKT_EDITGPIOPIN = 6; // Run API Function
            public const ushort PHTEDKITBASEAPIFKT_DELAY = 7; // Run API Function
            public const ushort PHTEDKITBASEAPIFKT_DESELECTXSLOT = 8; // Run API Function
            public const ushort PHTEDKITBASEAPIFKT_GETXSLOTINFO = 9; // Run API Function
            public const ushort PHTEDKITBASEAPIFKT_SETXBOARDCONFIG = 10; // Run API Function
            public const ushort PHTEDKITBASEAPIFKT_GETXBOARDCONFIG = 11; // Run API Function
            public const ushort PHTEDKITBASEAPIFKT_SETTRANSMISSIONPARAMS = 12; // Run API Function
            public const ushort PHTEDKITBASEAPIFKT_GETTRANSMISSIONPARAMS = 13; // Run API Function
            public const ushort PHTEDKITBASEAPIFKT_SETRECEPTIONPARAMS = 14; // Run API Function
            public const ushort PHTEDKITBASEAPIFKT_GETRECEPTIONPARAMS = 15; // Run API Function
            public const ushort PHTEDKITBASEAPIFKT_TRANSMITRECEIVE = 16; // Run API Function
            public const ushort PHTEDKITBASEAPIFKT_ENABLECONTRECEPTION = 17; // Run API Function
            public const ushort PHTEDKITBASEAPIFKT_DISABLECONTRECEPTION = 18; // Run API Function    
            public const ushort PHTEDKITBASEAPIFKT_GETCONTRECEIVEDDATA = 19; // Run API Function
            public const ushort PHTEDKITBASEAPIFKT_RESETXBOARD = 20; // Run API Function
            public const ushort PHTEDKITBASEAPIFKT_SETWORDSIZE = 21;        // Run API Function
            public const ushort PHTEDKITBASEAPIFKT_GETWORDSIZE = 22;        // Run API Function

            //IO Functions
            public const ushort PHTEDKITIOFKT_GET_DEVICE_NUMBER = 0;    // Run API function
            public const ushort PHTEDKITIOFKT_GET_DEVICE_INFODETAIL = 1;// Run API function
            public const ushort PHTEDKITIOFKT_OPEN = 2;                 // Run API function
            public const ushort PHTEDKITIOFKT_CLOSE = 3;                // Run API function
            public const ushort PHTEDKITIOFKT_EE_UASIZE = 4;            // Run API function
            public const ushort PHTEDKITIOFKT_EE_UAREAD = 5;            // Run API function
            public const ushort PHTEDKITIOFKT_EE_UAWRITE = 6;           // Run API function
            /// <summary>
            /// The version text comes back as a zero-terminated string in an IOData buffer; read it
            /// with toString.
            /// </summary>
            public const ushort PHTEDKITIOFKT_GET_DRIVER_VERSION = 7;   // Run API function for 12 byte Driver Version "vX.Y.Z"
            public const ushort PHTEDKITIOFKT_GET_LIBRARY_VERSION = 8;  // Run API function for 12 byte Library Version "vX.Y.Z"
            public const ushort PHTEDKITIOFKT_GET_API_VERSION = 9;      // Run API function for 12 byte API Main Version "vX.Y.Z"
        }
        /// <summary>
        /// These are the only comp values Run distinguishes between: 1024 selects IOData, and
        /// anything else is treated as BaseData. The values are 0x200, 0x300 and 0x400.
        /// </summary>
        public static class Layer
        {
            // Layer Process UID
            public const ushort PHTEDKITCOMPID_EXTAPI = 512;  // Transponder layer process UID
            public const ushort PHTEDKITCOMPID_BASEAPI = 768; // Base layer process UID
            public const ushort PHTEDKITCOMPID_IO = 1024;     // HW IO-Chip layer process UID
        }
        /// <summary>
        /// Codes are grouped by high bits: 0 is OK, 1..3 are message statuses, 0x80xx are command
        /// errors, 0xB001 means no answer, 0xC0xx are FTDI driver codes, 0xC1xx are IO layer codes,
        /// 0xE0xx are base API codes, 0xF0xx are extension API codes, and 0xFFF0 marks a wrong
        /// layer. Compare against PHTEDKITSTATUS_OK rather than against a range.
        /// </summary>
        public static class ReturnCode
        {
            //Return Codes 
            public const ushort PHTEDKITSTATUS_OK = 0;      // Execution OK
            public const ushort PHTEDKITSTATUS_MSG_RX_TIMEOUT = 1;
            public const ushort PHTEDKITSTATUS_MSG_RX_ERROR = 2;
            public const ushort PHTEDKITSTATUS_MSG_RX_FRAMESIZE = 3;
            public const ushort PHTEDKITSTATUS_ERR_INVALID_FUNCTION = 0x8001;    // Invalid function parameter in API call
            public const ushort PHTEDKITSTATUS_ERR_INVALID_CHECKSUM = 0x8002;
            public const ushort PHTEDKITSTATUS_ERR_MEM_ALLOC_COMMAND_RX = 0x8003;
            public const ushort PHTEDKITSTATUS_ERR_INVALID_PARAM_RANGE = 0x8004;
            public const ushort PHTEDKITSTATUS_ERR_INVALID_PARAM_LENGTH = 0x8005;
            public const ushort PHTEDKITSTATUS_ERR_NO_XBOARD_IN_XSLOT = 0x8006;
            public const ushort PHTEDKITSTATUS_ERR_FUNCTION_NOT_SUPPORTED = 0x8007;
            public const ushort PHTEDKITSTATUS_ERR_XBOARD_COMM_FAILURE = 0x8008;
            public const ushort PHTEDKITSTATUS_ERR_MEM_ALLOC_COMMAND_EXEC = 0x8009;
            public const ushort PHTEDKITSTATUS_NO_TRANSPONDER_ANSWER = 0xB001;

            //FTDI Driver ReturnCodes
            public const ushort PHTEDKITSTATUS_FT_INVALID_HANDLE = 0xC001;
            public const ushort PHTEDKITSTATUS_FT_DEVICE_NOT_FOUND = 0xC002;
            public const ushort PHTEDKITSTATUS_FT_DEVICE_NOT_OPENED = 0xC003;
            public const ushort PHTEDKITSTATUS_FT_IO_ERROR = 0xC004;
            public const ushort PHTEDKITSTATUS_FT_INSUFFICIENT_RESOURCES	= 0xC005;
            public const ushort PHTEDKITSTATUS_FT_INVALID_PARAMETER	= 0xC006;
            public const ushort PHTEDKITSTATUS_FT_INVALID_BAUD_RATE	= 0xC007;
            public const ushort PHTEDKITSTATUS_FT_DEVICE_NOT_OPENED_FOR_ERASE = 0xC008;
            public const ushort PHTEDKITSTATUS_FT_DEVICE_NOT_OPENED_FOR_WRITE = 0xC009;
            public const ushort PHTEDKITSTATUS_FT_FAILED_TO_WRITE_DEVICE = 0xC00A;
            public const ushort PHTEDKITSTATUS_FT_EEPROM_READ_FAILED = 0xC00B;
            public const ushort PHTEDKITSTATUS_FT_EEPROM_WRITE_FAILED = 0xC00C;
            public const ushort PHTEDKITSTATUS_FT_EEPROM_ERASE_FAILED = 0xC00D;
            public const ushort PHTEDKITSTATUS_FT_EEPROM_NOT_PRESENT = 0xC00E;
            public const ushort PHTEDKITSTATUS_FT_EEPROM_NOT_PROGRAMMED	 = 0xC00F;
            public const ushort PHTEDKITSTATUS_FT_INVALID_ARGS = 0xC010;
            public const ushort PHTEDKITSTATUS_FT_NOT_SUPPORTED = 0xC011;
            public const ushort PHTEDKITSTATUS_FT_OTHER_ERROR = 0xC012;

            public const ushort PHTEDKITSTATUS_IO_READTIMEOUT = 0xC100;
            public const ushort PHTEDKITSTATUS_IO_INVALID_FUNCTION = 0xC101;
            public const ushort PHTEDKITSTATUS_IO_DOWNLOADFILE_OPEN_ERROR = 0xC102;
            public const ushort PHTEDKITSTATUS_IO_DOWNLOADFILE_DOWNLOAD_ERROR = 0xC103;

            public const ushort PHTEDKITSTATUS_BASEAPI_INVALID_FUNCTION = 0xE000;
            public const ushort PHTEDKITSTATUS_BASEAPI_RX_FRAMESIZE_INVALID = 0xE001;
            public const ushort PHTEDKITSTATUS_BASEAPI_RX_CHECKSUM_INVALID = 0xE002;
            public const ushort PHTEDKITSTATUS_BASEAPI_INVALID_BOUNDARY = 0xE003;

            public const ushort PHTEDKITSTATUS_EXTAPI_INVALID_DEVICE	= 0xF000;
            public const ushort PHTEDKITSTATUS_EXTAPI_INVALID_FUNCTION	= 0xF001;
            public const ushort PHTEDKITSTATUS_EXTAPI_INVALID_TRANSPONDER_CMD = 0xF002;
            public const ushort PHTEDKITSTATUS_EXTAPI_INVALID_TRANSPONDER_CHK = 0xF003;
            public const ushort PHTEDKITSTATUS_EXTAPI_INVALID_RX_LENGTH	= 0xF004;
            public const ushort PHTEDKITSTATUS_EXTAPI_INVALID_STATE		= 0xF005;
            public const ushort PHTEDKITSTATUS_EXTAPI_INVALID_COMMAND_USE = 0xF006;
            public const ushort PHTEDKITSTATUS_EXTAPI_INVALID_ANSWER	= 0xF007;

            public const ushort PHTEDKITSTATUS_WRONG_API_LAYER = 0xFFF0;  // Invalid API layer address used 

        }
        /// <summary>
        /// State values overlap between chipsets (0..6 in both groups). A State byte can only be
        /// read correctly together with the transponder Device it came from.
        /// </summary>
        public static class State
        {
            public const byte PHTEDKITHITAG2STATE_WAIT = 000;			// Common Hitag 2 Chipset States
            public const byte PHTEDKITHITAG2STATE_AUTHORIZED = 001;
            public const byte PHTEDKITHITAG2STATE_XMA = 002;
            public const byte PHTEDKITHITAG2STATE_XMACFG = 003;
            public const byte PHTEDKITHITAG2STATE_TEST = 004;
            public const byte PHTEDKITHITAG2STATE_USER = 005;
            public const byte PHTEDKITHITAG2STATE_HALT = 006;
            public const byte PHTEDKITHITAGPROSTATE_WAIT = 000;			// Common Hitag PRO Chipset States
            public const byte PHTEDKITHITAGPROSTATE_AUTHENT = 001;		// TeDSoft4 determinates plain and cipher mode
            public const byte PHTEDKITHITAGPROSTATE_CIPHER = 002;
            public const byte PHTEDKITHITAGPROSTATE_PLAIN = 003;
            public const byte PHTEDKITHITAGPROSTATE_CFG = 004;
            public const byte PHTEDKITHITAGPROSTATE_TEST = 005;
            public const byte PHTEDKITHITAGPROSTATE_USER = 006;

        }
        public static class Transponder
        {
            public const ushort PHTEDKITEXTAPIDEVICE_HITAG2 = 3;        // Hitag 2 transponder device ID
            public const ushort PHTEDKITEXTAPIDEVICE_HITAG2EXT = 4;     // Hitag 2 extented transponder device ID
            public const ushort PHTEDKITEXTAPIDEVICE_HITAGPRO = 5;      // HitagPro	transponder device ID
            public const ushort PHTEDKITEXTAPIDEVICE_HITAG3 = 9;        // Hitag 3 transponder device ID
            public const ushort PHTEDKITEXTAPIDEVICE_HITAGAES = 11;     // HitagAES transponder device ID
            public const ushort PHTEDKITEXTAPIDEVICE_HITAG2PLUSEE = 12; // Hitag2Plus+ transponder device ID
        }
        public static class VirtualDevice
        {
            public const ushort PHTEDKITEXTAPIDEVICE_PKE = 6;           // PKE key cipher device ID
            public const ushort PHTEDKITEXTAPIDEVICE_HITAG2CRYPTO = 7;  // Hitag 2 StreamCrypto cipher device ID
            public const ushort PHTEDKITEXTAPIDEVICE_AESCRYPTO = 8;     // AES cipher device ID
            public const ushort PHTEDKITEXTAPIDEVICE_HITAG3CRYPTO = 10; // Hitag3 StreamCrypto cipher device ID
        }
        /// <summary>
        /// Single-bit flags that can be OR-combined. For example, LF | TX | RX = 0x0601. DISABLED
        /// uses the top bit, 0x8000.
        /// </summary>
        public static class XBoardFeature
        {
            public const ushort PHTEDKITXBOARD_FEAT_LF = 0x0001;        // xBoard feature wipe LF (low frequency)
            public const ushort PHTEDKITXBOARD_FEAT_UHF = 0x0002;       // xBoard feature wipe UHF (high frequency)
            public const ushort PHTEDKITXBOARD_FEAT_SPI = 0x0004;       // xBoard feature wipe Serial Peripheral Interface (SPI)
            public const ushort PHTEDKITXBOARD_FEAT_I2C = 0x0008;       // xBoard feature wipe Inter IC Bus (I2C)
            public const ushort PHTEDKITXBOARD_FEAT_GPIO = 0x0010;      // xBoard feature wipe General Purpose I/O Pin (GPIO)
            public const ushort PHTEDKITXBOARD_FEAT_LIN = 0x0020;       // xBoard feature wipe LIN 
            public const ushort PHTEDKITXBOARD_FEAT_INT = 0x0040;       // xBoard feature wipe Interrupt
            public const ushort PHTEDKITXBOARD_FEAT_AIN = 0x0080;       // xBoard feature wipe Analog IN
            public const ushort PHTEDKITXBOARD_FEAT_AOUT = 0x0100;      // xBoard feature wipe Analog OUT
            public const ushort PHTEDKITXBOARD_FEAT_TX = 0x0200;        // xBoard feature wipe TX
            public const ushort PHTEDKITXBOARD_FEAT_RX = 0x0400;        // xBoard feature wipe RX
            public const ushort PHTEDKITXBOARD_FEAT_CONFIGTXRX = 0x0800;// xBoard feature wipe Config for TX / RX
            public const ushort PHTEDKITXBOARD_FEAT_DISABLED = 0x08000; // Special Feature Names for initial reset of API
        }
        public static class XBoardType
        {
            //xBoard Types/////////////////
            public const ushort PHTEDKITXBOARD_SELFTESTING = 0;			// Self-Testing xBoard type ID
            public const ushort PHTEDKITXBOARD_EXPERIMENT = 1;			// Experiment xBoard type ID
            public const ushort PHTEDKITXBOARD_UAA3220 = 2;				// Base station xBoards type ID - OLD-ABIC-1
            public const ushort PHTEDKITXBOARD_CRYPTO = 28; 		    // Crypto Subsystem xBoard type ID
            public const ushort PHTEDKITXBOARD_LOPSTER = 29;			// Extension API Base station xBoards type ID
            public const ushort PHTEDKITXBOARD_ABIC1 = 31;				// Extension API Base station xBoards type ID - ABIC2
            public const ushort PHTEDKITXBOARD_ABIC2 = 30;				// Extension API Base station xBoards type ID - ABIC1.5
            public const ushort PHTEDKITXBOARD_NONE = 255;				// No xBoard inserted
        }
        /// <summary>
        /// Slot numbers 0..3 correspond to slots A..D.
        /// </summary>
        public static class XBoardXSlot
        {
            //xBoard X-Slots//////////
            public const ushort PHTEDKITXBOARD_XSLOT_0 = 0;				// xBoard Slot A
            public const ushort PHTEDKITXBOARD_XSLOT_1 = 1;				// xBoard Slot B
            public const ushort PHTEDKITXBOARD_XSLOT_2 = 2;				// xBoard Slot C
            public const ushort PHTEDKITXBOARD_XSLOT_3 = 3;				// xBoard Slot D
        }

    }
}
