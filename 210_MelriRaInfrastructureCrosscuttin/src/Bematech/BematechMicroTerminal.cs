/*
 * Drives one Bematech micro terminal through the static BemaSB32.dll wrappers, addressing it by
 * the Id given to the base class. Key presses and serial data both come from the same
 * Bematech_FIT_LerBuffer call. Keys are mapped through Teclas, while serial characters are joined
 * together until the call returns a zero char. Every display, cursor and serial-send call is
 * followed by a fixed Thread.Sleep, so each write blocks the calling thread briefly.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;

namespace MelriRa.Infrastructure.Crosscutting.MicroTerminal.Classes.Bematech
{
    public class BematechMicroTerminal : MicroTerminal
    {
        public BematechMicroTerminal(int id, MtConfiguracao configuracao) : base(id, configuracao) { }

        /// <summary>
        /// Maps the decimal code of the character read from the terminal to a key name, and builds
        /// a new dictionary on every access. Both 44 and 46 map to ",", so either character counts
        /// as the comma key.
        /// </summary>
        protected override IDictionary<string, string> Teclas { get { return new Dictionary<string, string>()
                {
                    {"48", "0"},
                    {"49", "1"},
                    {"50", "2"},
                    {"51", "3"},
                    {"52", "4"},
                    {"53", "5"},
                    {"54", "6"},
                    {"55", "7"},
                    {"56", "8"},
                    {"57", "9"},
                    {"42", "*"},
                    {"44", ","},
                    {"46", ","},
                    {"13", "Enter"},
                    {"27", "Esc"},
                    {"8", "Backspace"},
                };
            }
        }

        /// <summary>
        /// Casting the returned char gives its code, so '5' becomes 53, and the string "53" looks
        /// up "5". A code of 0 returns an empty string, and a code missing from Teclas returns null
        /// from the default pair.
        /// </summary>
        protected override string ObterDadosTeclado()
        {
            var retornoEnum = (int)BematechMicroTerminalDeclaracoes.Bematech_FIT_LerBuffer(Id);
            if (retornoEnum == 0)
                return string.Empty;

            var chrAsStr = retornoEnum.ToString();
            var tecla = Teclas.FirstOrDefault(x => x.Key == chrAsStr).Value;
            return tecla;
        }

        protected override void EscreverCaractereDisplay(char caractere)
        {
            BematechMicroTerminalDeclaracoes.Bematech_FIT_EscreveDisplay(Id, caractere.ToString());
            Thread.Sleep(3);
        }

        protected override void EscreverDisplay(string informacao)
        {
            BematechMicroTerminalDeclaracoes.Bematech_FIT_EscreveDisplay(Id, informacao);
            Thread.Sleep(3);
        }

        protected override void ApagarCaractere()
        {
            // Delegates to EscreverDisplay with an empty string, so it costs one display call plus
            // its 3 ms pause.
            EscreverDisplay("");
        }

        protected override void LimparDisplay()
        {
            BematechMicroTerminalDeclaracoes.Bematech_FIT_LimpaDisplay(Id);
            Thread.Sleep(3);
        }

        protected override void PosicionarCursorDisplay(int linha, int coluna = 0)
        {
            BematechMicroTerminalDeclaracoes.Bematech_FIT_PosicionaCursor(Id, linha, coluna);
            Thread.Sleep(3);
        }

        /// <summary>
        /// Sends only bytes[0], so an empty array throws. The port code is 82 unless the scale port
        /// is configured as exactly "COM1", which selects 83. The 500 ms pause follows every send.
        /// </summary>
        protected override void EnviarDadosSerialBalanca(byte[] bytes)
        {
            var porta = (byte) 82;
            if (Configuracao.Balanca.Porta == "COM1")
                porta = 83;

            BematechMicroTerminalDeclaracoes.Bematech_FIT_EnviaSerial(Id, bytes[0], porta);
            Thread.Sleep(500);
        }

        /// <summary>
        /// Reads until LerBuffer returns the char with code 0, pausing 3 ms after each read. Each
        /// char is turned into a one-character string and re-encoded through Encoding.Default and
        /// ASCII, so bytes above 127 come out as '?'.
        /// </summary>
        protected override string ObterDadosSerial()
        {
            var buffer = new StringBuilder();
            do
            {
                var retorno = BematechMicroTerminalDeclaracoes.Bematech_FIT_LerBuffer(Id);

                Thread.Sleep(3);
                if (retorno <= 0)
                    break;

                buffer.Append(Encoding.ASCII.GetString(Encoding.Default.GetBytes(retorno.ToString())));
            } while (true);

            return buffer.ToString();
        }
    }
}
