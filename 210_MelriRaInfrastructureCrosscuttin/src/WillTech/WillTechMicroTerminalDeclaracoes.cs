/*
 * Declares WiComm.dll entry points under WillTech_ names that differ from the exported names, and
 * caches whether the connection has been opened. IniciarComunicacao is the only member with
 * managed logic.
 */
using System.Runtime.InteropServices;

namespace MelriRa.Infrastructure.Crosscutting.MicroTerminal.Classes.WillTech
{
    public class WillTechMicroTerminalDeclaracoes
    {
        #region Atributos
        /// <summary>
        /// Process-wide flag shared by every caller. Once it is true, this class never resets it.
        /// </summary>
        private static bool _connected;
        #endregion

        #region Declarações MicroTerminal WillTech

        private const string DllWillTech = "WiComm.dll";

        [DllImport(DllWillTech, EntryPoint = "ConfigWi")]
        public static extern bool WillTech_IniciaComunicacao(int endereco, int timeOut);

        [DllImport(DllWillTech, EntryPoint = "WiClose")]
        public static extern void WillTech_FechaComunicacao();

        [DllImport(DllWillTech, EntryPoint = "WiPosicao")]
        public static extern void WillTech_PosicionaCursor(int id, int lin, int col);

        [DllImport(DllWillTech, EntryPoint = "WiApagarTela")]
        public static extern void WillTech_LimpaDisplay(int id);

        [DllImport(DllWillTech, EntryPoint = "WiExibirCaracter")]
        public static extern void WillTech_EscreveCaracter(int id, byte chr);

        [DllImport(DllWillTech, EntryPoint = "WiExibirTexto")]
        public static extern void WillTech_EscreveDisplay(int id, string str);

        [DllImport(DllWillTech, EntryPoint = "WiSerial")]
        public static extern byte WillTech_EnviaSerial(int id, byte cDados);

        [DllImport(DllWillTech, EntryPoint = "WiGet")]
        public static extern char WillTech_LerBuffer(int id);

        [DllImport(DllWillTech, EntryPoint = "WiNterm")]
        public static extern byte WillTech_Ativos();
        #endregion

        #region Métodos
        /// <summary>
        /// Calls ConfigWi with 0 and 0 only while no earlier call has succeeded. A failed attempt
        /// is retried on the next call, and a success is reused.
        /// </summary>
        public static bool IniciarComunicacao()
        {
            if (!_connected)
                _connected = WillTech_IniciaComunicacao(0, 0);
            return _connected;
        }
        #endregion
    }
}
