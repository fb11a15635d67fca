/*
 * Mirrors the numeric interface of PIX7.dll. Return codes are shorts, with 0 for success and
 * errors counting up from just above -1000. Tag ids are ushorts passed to PIX7_iSetTag and
 * PIX7_iGetTag. GetErrorName turns a return code into its constant name for log and exception
 * messages, so even an unlisted value gets a readable label.
 */
namespace MelriRa.Infrastructure.Crosscutting.PixPinPad.Classes.Shipay
{
    /// <summary>
    /// Códigos de retorno da PIX7.dll.
    /// </summary>
    public static class ShipayPix7Constants
    {
        // ---------------------------------
        // Retornos
        // ---------------------------------

        public const short PIX7_OK = 0;

        /// <summary>
        /// Not one of the named error results. The named errors run from -999 to -984, and
        /// GetErrorName has no case for this value.
        /// </summary>
        public const short PIX7_ERROR_START = -1000;

        public const short PIX7_INTERR = -999;
        public const short PIX7_MISSPAR = -998;
        public const short PIX7_MISSINIT = -997;
        public const short PIX7_COMMERR = -996;
        public const short PIX7_TIMEOUT = -995;
        public const short PIX7_MISSDATA = -994;
        public const short PIX7_INVPAR = -993;
        public const short PIX7_UNKNOWN = -992;
        public const short PIX7_NODATA = -991;
        public const short PIX7_DENIED = -990;
        public const short PIX7_PPERR = -989;
        public const short PIX7_PPVER = -988;
        public const short PIX7_CRYPTO = -987;
        public const short PIX7_MISSWK = -986;
        public const short PIX7_BUSY = -985;
        public const short PIX7_ABORTED = -984;

        // ---------------------------------
        // Tags
        // ---------------------------------

        public const ushort PIX7_TAG_CLIENTID = 0;

        public const ushort PIX7_TAG_CLIENTSECRET = 1;

        public const ushort PIX7_TAG_ACCESSKEY = 2;

        public const ushort PIX7_TAG_PIXKEY = 3;

        public const ushort PIX7_TAG_SSLCERT = 4;

        public const ushort PIX7_TAG_HOSTNAME = 5;

        public const ushort PIX7_TAG_TCPPORT = 6;

        /// <summary>
        /// The value for this tag is a function pointer, not a string, and ShipayDefault sets it
        /// through SetTagCallback.
        /// </summary>
        public const ushort PIX7_TAG_LOG = 7;

        /// <summary>
        /// Receives the Base64 text of the RSA-wrapped working key.
        /// </summary>
        public const ushort PIX7_TAG_CIPHERWK = 8;

        /// <summary>
        /// ShipayDefault sets this to "K01", the id of the public key used to wrap the working key.
        /// </summary>
        public const ushort PIX7_TAG_KEYID = 9;

        /// <summary>
        /// Equal to PIX7_TAG_ID, so it acts as a bound rather than a distinct tag. ShipayDefault
        /// sets only tags below it (7, 8, 9) and reads only tags above it (13, 14).
        /// </summary>
        public const ushort PIX7_TAG_SET_MAX = 10;

        public const ushort PIX7_TAG_ID = 10;

        public const ushort PIX7_TAG_PSPCODERR = 11;
        public const ushort PIX7_TAG_PSPMSGERR = 12;
        /// <summary>
        /// Read into a zeroed 32-byte buffer and converted as ANSI text.
        /// </summary>
        public const ushort PIX7_TAG_STATICLIB = 13;
        /// <summary>
        /// Read as a 2-byte short through GetTagShort.
        /// </summary>
        public const ushort PIX7_TAG_ASYNC_STATUS = 14;

        /// <summary>
        /// Each listed code maps to its own name. Anything else, including positive values, becomes
        /// "PIX7_CODE_" plus the number; for example, -1000 gives "PIX7_CODE_-1000".
        /// </summary>
        public static string GetErrorName(short code)
        {
            switch (code)
            {
                case PIX7_OK:
                    return "PIX7_OK";

                case PIX7_INTERR:
                    return "PIX7_INTERR";

                case PIX7_MISSPAR:
                    return "PIX7_MISSPAR";

                case PIX7_MISSINIT:
                    return "PIX7_MISSINIT";

                case PIX7_COMMERR:
                    return "PIX7_COMMERR";

                case PIX7_TIMEOUT:
                    return "PIX7_TIMEOUT";

                case PIX7_MISSDATA:
                    return "PIX7_MISSDATA";

                case PIX7_INVPAR:
                    return "PIX7_INVPAR";

                case PIX7_UNKNOWN:
                    return "PIX7_UNKNOWN";

                case PIX7_NODATA:
                    return "PIX7_NODATA";

                case PIX7_DENIED:
                    return "PIX7_DENIED";

                case PIX7_PPERR:
                    return "PIX7_PPERR";

                case PIX7_PPVER:
                    return "PIX7_PPVER";

                case PIX7_CRYPTO:
                    return "PIX7_CRYPTO";

                case PIX7_MISSWK:
                    return "PIX7_MISSWK";

                case PIX7_BUSY:
                    return "PIX7_BUSY";

                case PIX7_ABORTED:
                    return "PIX7_ABORTED";

                default:
                    return "PIX7_CODE_" + code;
            }
        }
    }
}
