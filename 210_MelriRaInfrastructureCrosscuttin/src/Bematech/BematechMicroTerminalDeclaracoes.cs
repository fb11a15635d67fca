/*
 * Declares the P/Invoke entry points of BemaSB32.dll that the Bematech terminal and server classes
 * use. Each method binds to the export of the same name. Calls aimed at one terminal take its Id
 * first, while IniciaComunicacao and FechaComunicacao take no Id. BematechMicroTerminalServer
 * treats a return of 1 from IniciaComunicacao as success.
 */
using System.Runtime.InteropServices;

namespace MelriRa.Infrastructure.Crosscutting.MicroTerminal.Classes.Bematech
{
    public class BematechMicroTerminalDeclaracoes
    {
        #region Declarações MicroTerminalBEMATECH
        private const string DllBematechFit = "BemaSB32.dll";

        [DllImport(DllBematechFit, EntryPoint = "Bematech_FIT_IniciaComunicacao")]
        public static extern int Bematech_FIT_IniciaComunicacao();

        [DllImport(DllBematechFit, EntryPoint = "Bematech_FIT_FechaComunicacao")]
        public static extern int Bematech_FIT_FechaComunicacao();

        [DllImport(DllBematechFit, EntryPoint = "Bematech_FIT_LimpaDisplay")]
        public static extern int Bematech_FIT_LimpaDisplay(int id);

        [DllImport(DllBematechFit, EntryPoint = "Bematech_FIT_EscreveDisplay")]
        public static extern int Bematech_FIT_EscreveDisplay(int id, string str);

        [DllImport(DllBematechFit, EntryPoint = "Bematech_FIT_ApagaLinha")]
        public static extern int Bematech_FIT_ApagaLinha(int id);

        [DllImport(DllBematechFit, EntryPoint = "Bematech_FIT_PosicionaCursor")]
        public static extern int Bematech_FIT_PosicionaCursor(int id, int lin, int col);

        /// <summary>
        /// Returns a char rather than an int. Callers compare it with 0 and convert it themselves,
        /// reading both key presses and serial data from this one export.
        /// </summary>
        [DllImport(DllBematechFit, EntryPoint = "Bematech_FIT_LerBuffer")]
        public static extern char Bematech_FIT_LerBuffer(int id);

        [DllImport(DllBematechFit, EntryPoint = "Bematech_FIT_SelecionaProtocolo")]
        public static extern int Bematech_FIT_SelecionaProtocolo(int protocolo);

        [DllImport(DllBematechFit, EntryPoint = "Bematech_FIT_ComandoGenerico")]
        public static extern int Bematech_FIT_ComandoGenerico(int id, string comando);

        [DllImport(DllBematechFit, EntryPoint = "Bematech_FIT_LeituraCodigoBarras")]
        public static extern int Bematech_FIT_LeituraCodigoBarras(int id);

        /// <summary>
        /// Sends one data byte per call, with cSerial carrying the port code that
        /// BematechMicroTerminal chooses from the scale configuration.
        /// </summary>
        [DllImport(DllBematechFit, EntryPoint = "Bematech_FIT_EnviaSerial")]
        public static extern int Bematech_FIT_EnviaSerial(int id, byte cDados, byte cSerial);
        #endregion
    }
}
