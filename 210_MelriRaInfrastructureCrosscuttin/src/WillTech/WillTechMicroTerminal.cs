/*
 * Drives one WillTech micro terminal through the static WiComm.dll wrappers, using the Id from the
 * base class. Key presses and incoming serial data both come from WillTech_LerBuffer. Keys go
 * through the decimal codes in Teclas, and serial data is read until a zero char arrives. Every
 * display, cursor and serial-send call pauses 10 ms afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;

namespace MelriRa.Infrastructure.Crosscutting.MicroTerminal.Classes.WillTech
{
    public class WillTechMicroTerminal : MicroTerminal
    {
        public WillTechMicroTerminal(int id, MtConfiguracao configuracao) : base(id, configuracao) { }

        /// <summary>
        /// Keys are decimal character codes, and both 44 and 46 map to ",". A new dictionary is
        /// built on each access.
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
                    {"8", "Backspace"}
                };
            }
        }

        protected override string ObterDadosTeclado()
        {
            // The cast gives the char code, so '9' becomes 57 and maps to "9". Code 0 returns an
            // empty string and an unlisted code returns null.
            var retornoEnum = (int)WillTechMicroTerminalDeclaracoes.WillTech_LerBuffer(Id);
            if (retornoEnum == 0)
                return string.Empty;

            var chrAsStr = retornoEnum.ToString();
            var tecla = Teclas.FirstOrDefault(x => x.Key == chrAsStr).Value;
            return tecla;
        }

        protected override void EscreverCaractereDisplay(char caractere)
        {
            WillTechMicroTerminalDeclaracoes.WillTech_EscreveDisplay(Id, caractere.ToString());
            Thread.Sleep(10);
        }

        protected override void EscreverDisplay(string informacao)
        {
            WillTechMicroTerminalDeclaracoes.WillTech_EscreveDisplay(Id, informacao);
            Thread.Sleep(10);
        }

        protected override void ApagarCaractere()
        {
            // Delegates to EscreverDisplay with an empty string, so it costs one display call and
            // its 10 ms pause.
            EscreverDisplay("");
        }

        protected override void LimparDisplay()
        {
            WillTechMicroTerminalDeclaracoes.WillTech_LimpaDisplay(Id);
            Thread.Sleep(10);
        }

        /// <summary>
        /// Example: linha 2, coluna 5 reaches WillTech_PosicionaCursor as row 1, column 5.
        /// </summary>
        protected override void PosicionarCursorDisplay(int linha, int coluna = 0)
        {
            //Mt usa index com inicio em 0; linha sempre começa em 1
            WillTechMicroTerminalDeclaracoes.WillTech_PosicionaCursor(Id, linha - 1, coluna);
            Thread.Sleep(10);
        }

        protected override void EnviarDadosSerialBalanca(byte[] bytes)
        {
            // Sends only bytes[0] with no port argument, so an empty array throws.
            WillTechMicroTerminalDeclaracoes.WillTech_EnviaSerial(Id, bytes[0]);
            Thread.Sleep(10);
        }

        protected override string ObterDadosSerial()
        {
            var buffer = new StringBuilder();
            do
            {
                // Stops at the first char with code 0. Every other char is re-encoded through
                // Encoding.Default and ASCII, so non-ASCII characters end up as '?'.
                var retorno = WillTechMicroTerminalDeclaracoes.WillTech_LerBuffer(Id);

                Thread.Sleep(10);
                if (retorno <= 0)
                    break;

                buffer.Append(Encoding.ASCII.GetString(Encoding.Default.GetBytes(retorno.ToString())));
            } while (true);

            return buffer.ToString();
        }
    }
}
