/*
 * Native layout of 255 inline unsigned 32-bit values that mt_connectlist fills and the Gertec
 * server reads as IPv4 addresses.
 */
using System.Runtime.InteropServices;

namespace MelriRa.Infrastructure.Crosscutting.MicroTerminal.Classes.Gertec
{
    public struct Ttabsock
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 255, ArraySubType = UnmanagedType.U4)]
        public uint[] TSOCK;
    }
}
