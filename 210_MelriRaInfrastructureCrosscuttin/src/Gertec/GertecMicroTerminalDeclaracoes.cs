/*
 * Declares the P/Invoke entry points of PMTG.DLL that the Gertec terminal and server classes use,
 * each bound to the export of the same name. mt_startserver and mt_finishserver act on the whole
 * server, mt_connectlist fills a Ttabsock, and most other calls address one terminal by its Id.
 * Callers check mt_startserver and mt_getkey for a return of 1 and mt_getserial for a positive
 * value.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace MelriRa.Infrastructure.Crosscutting.MicroTerminal.Classes.Gertec
{
    public class GertecMicroTerminalDeclaracoes
    {
        #region Declarações MicroTerminalGERTEC
        private const string DllGertec = "PMTG.DLL";

        [DllImport(DllGertec, EntryPoint = "mt_startserver")]
        public static extern int mt_startserver(System.IntPtr mywhnd, int conecmsg, int commumsg);

        [DllImport(DllGertec, EntryPoint = "mt_finishserver")]
        public static extern int mt_finishserver();

        [DllImport(DllGertec, EntryPoint = "mt_formfeed")]
        public static extern int mt_formfeed(int id);

        [DllImport(DllGertec, EntryPoint = "mt_dispstr")]
        public static extern int mt_dispstr(int id, string str);

        [DllImport(DllGertec, EntryPoint = "mt_dispch")]
        public static extern int mt_dispch(int id, char caracter);

        [DllImport(DllGertec, EntryPoint = "mt_dispclrln")]
        public static extern int mt_dispclrln(int id, int lin);

        [DllImport(DllGertec, EntryPoint = "mt_gotoxy")]
        public static extern int mt_gotoxy(int id, int lin, int col);

        [DllImport(DllGertec, EntryPoint = "mt_connectlist")]
        public static extern void mt_connectlist(ref Ttabsock tab);

        /// <summary>
        /// The caller supplies a new StringBuilder with default capacity and reads only its first
        /// character.
        /// </summary>
        [DllImport(DllGertec, EntryPoint = "mt_getkey")]
        public static extern int mt_getkey(int id, StringBuilder str);

        [DllImport(DllGertec, EntryPoint = "mt_backspace")]
        public static extern int mt_backspace(int id);

        [DllImport(DllGertec, EntryPoint = "mt_sendlive")]
        public static extern int mt_sendlive(int id);

        [DllImport(DllGertec, EntryPoint = "mt_setenableserial")]
        public static extern int mt_setenableserial(int id, byte com, byte onOff);

        [DllImport(DllGertec, EntryPoint = "mt_getenableserial")]
        public static extern int mt_getenableserial(int id, byte com);

        [DllImport(DllGertec, EntryPoint = "mt_sendbinserial")]
        public static extern int mt_sendbinserial(int id, byte com, byte[] bin, byte tam);

        /// <summary>
        /// The caller must allocate retBuf. GertecMicroTerminal passes 256 bytes and ignores retCom
        /// after the call.
        /// </summary>
        [DllImport(DllGertec, EntryPoint = "mt_getserial")]
        public static extern int mt_getserial(int id, ref System.IntPtr retCom, byte[] retBuf);

        #endregion
    }
}
