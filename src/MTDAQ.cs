/*
 * Declares static P/Invoke bindings to a native x64 DAQ library, all using the Cdecl calling
 * convention and returning an int status from the native side. Open takes a DeviceRef byte buffer
 * with a length passed by ref, and every other call takes a DeviceRef buffer as its first
 * argument, so one buffer ties a session together from Open through the reads and writes to Close.
 * Buffered reads and writes pass a ref to one element plus separate count arguments, and out
 * parameters report counts back.
 */
using System.Runtime.InteropServices;

namespace PRIRONOR
{
    /// <summary>
    /// The class holds no state of its own; every member is a static extern method, so the native
    /// library is loaded on the first call made through it.
    /// </summary>
    public class MTDAQ
    {
        // DAQ Control DLL API

        [DllImport("C:\\ProgramData\\JalneVan\\DLL\\x64\\MTDAQ_x64.dll", EntryPoint = "MTDAQ_Start", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Open(byte[] ModuleInfo, byte[] DeviceRef, ref int len);

        [DllImport("C:\\ProgramData\\JalneVan\\DLL\\x64\\MTDAQ_x64.dll", EntryPoint = "MTDAQ_Close", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Close(byte[] DeviceRef);

        /// <summary>
        /// Because ref float marshals as a pointer, passing the first element of a float array by
        /// ref exposes the array's memory to the native call; readElements and lenData travel as
        /// separate counts.
        /// </summary>
        [DllImport("C:\\ProgramData\\JalneVan\\DLL\\x64\\MTDAQ_x64.dll", EntryPoint = "MTDAQ_ReadAI", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AnalogRead(byte[] DeviceRef, uint readElements, int timeout, ref float data, int lenData, out uint elementsCanRead, out uint actualSize);

        [DllImport("C:\\ProgramData\\JalneVan\\DLL\\x64\\MTDAQ_x64.dll", EntryPoint = "MTDAQ_WriteAO", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AnalogWrite(byte[] DeviceRef, ref float data, uint writeElements, int timeout, out uint elementsCanWrite);

        [DllImport("C:\\ProgramData\\JalneVan\\DLL\\x64\\MTDAQ_x64.dll", EntryPoint = "MTDAQ_ReadDI", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DigitalWaveformRead(byte[] DeviceRef, uint readElements, int timeout, ref uint data, int lenData, out uint elementsCanRead);

        [DllImport("C:\\ProgramData\\JalneVan\\DLL\\x64\\MTDAQ_x64.dll", EntryPoint = "MTDAQ_WriteDO", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DigitalWaveformWrite(byte[] DeviceRef, ref uint data, uint writeElements, int timeout, out uint elementsCanWrite);

        /// <summary>
        /// pulseNumber goes by value as a float, not as an integer count.
        /// </summary>
        [DllImport("C:\\ProgramData\\JalneVan\\DLL\\x64\\MTDAQ_x64.dll", EntryPoint = "MTDAQ_WritePWM", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PWMWrite(byte[] DeviceRef, float pulseNumber);

        [DllImport("C:\\ProgramData\\JalneVan\\DLL\\x64\\MTDAQ_x64.dll", EntryPoint = "MTDAQ_ReadCI", CallingConvention = CallingConvention.Cdecl)]
        public static extern int CounterRead(byte[] DeviceRef, uint readElements, int timeout, ref float data, int lenData, out uint elementsCanRead);

        [DllImport("C:\\ProgramData\\JalneVan\\DLL\\x64\\MTDAQ_x64.dll", EntryPoint = "MTDAQ_ReadEncoder", CallingConvention = CallingConvention.Cdecl)]
        public static extern int EncoderRead(byte[] DeviceRef, uint readElements, int timeout, ref int data, int lenData, out uint elementsCanRead);

        /// <summary>
        /// DigitalRead and DigitalWrite move one 64-bit ulong per call rather than a buffer.
        /// </summary>
        [DllImport("C:\\ProgramData\\JalneVan\\DLL\\x64\\MTDAQ_x64.dll", EntryPoint = "MTDAQ_ReadLDI", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DigitalRead(byte[] DeviceRef, out ulong data);

        [DllImport("C:\\ProgramData\\JalneVan\\DLL\\x64\\MTDAQ_x64.dll", EntryPoint = "MTDAQ_WriteLDO", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DigitalWrite(byte[] DeviceRef, ulong data);

        /// <summary>
        /// temperature and CJC_Temperature differ in width, double against float, so arrays passed
        /// through these refs must use those element types.
        /// </summary>
        [DllImport("C:\\ProgramData\\JalneVan\\DLL\\x64\\MTDAQ_x64.dll", EntryPoint = "MTDAQ_ReadTemp", CallingConvention = CallingConvention.Cdecl)]
        public static extern int TemperatureRead(byte[] DeviceRef, ref double temperature, ref float CJC_Temperature, int lenData);

        /// <summary>
        /// Binding follows EntryPoint, so this method calls MTDAQ_ComputingBinary despite its C#
        /// name.
        /// </summary>
        [DllImport("C:\\ProgramData\\JalneVan\\DLL\\x64\\MTDAQ_x64.dll", EntryPoint = "MTDAQ_ComputingBinary", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetChannelNum(byte[] DeviceRef, ushort channel, out uint channelNum);

    }
}
