/*
 * Drives one Gertec micro terminal through PMTG.DLL, using the Id given to the base class. Keys
 * come from mt_getkey and are matched by the hex code of the first character returned. Serial data
 * uses the separate mt_sendbinserial and mt_getserial calls. Display calls pause 3 ms afterwards
 * and a scale send pauses 1000 ms, which blocks the caller.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;

namespace MelriRa.Infrastructure.Crosscutting.MicroTerminal.Classes.Gertec
{
    public class GertecMicroTerminal : MicroTerminal
    {
        public GertecMicroTerminal(int id, MtConfiguracao configuracao) : base(id, configuracao) { }

        /// <summary>
        /// Keys are lowercase hexadecimal character codes without padding, so Enter (13) is "d" and
        /// Backspace (8) is "8". A new dictionary is built on each access.
        /// </summary>
        protected override IDictionary<string, string> Teclas { get { return new Dictionary<string, string>()
                {
                    {"3030", "00"},
                    {"30", "0"},
                    {"31", "1"},
                    {"32", "2"},
                    {"33", "3"},
                    {"34", "4"},
                    {"35", "5"},
                    {"36", "6"},
                    {"37", "7"},
                    {"38", "8"},
                    {"39", "9"},
                    {"2a", "*"},
                    {"2e", ","},
                    {"d", "Enter"},
                    {"1b", "Esc"},
                    {"8", "Backspace"}
                };
            }
        }

        protected override string ObterDadosTeclado()
        {
            StringBuilder retornoTecla = new StringBuilder();
            // Any result other than 1 returns an empty string. Otherwise only the first character
            // is used: '7' has code 0x37, formats as "37" and maps to "7". An unlisted code gives
            // null.
            if (GertecMicroTerminalDeclaracoes.mt_getkey(Id, retornoTecla) != 1)
                return string.Empty;

            int retornoEnum = retornoTecla[0];
            var chrAsHex = retornoEnum.ToString("x");
            var tecla = Teclas.FirstOrDefault(x => x.Key == chrAsHex).Value;
            return tecla;
        }

        protected override void EscreverCaractereDisplay(char caractere)
        {
            GertecMicroTerminalDeclaracoes.mt_dispch(Id, caractere);
            Thread.Sleep(3);
        }

        protected override void EscreverDisplay(string informacao)
        {
            GertecMicroTerminalDeclaracoes.mt_dispstr(Id, informacao);
            Thread.Sleep(3);
        }

        protected override void ApagarCaractere()
        {
            GertecMicroTerminalDeclaracoes.mt_backspace(Id);
            Thread.Sleep(3);
        }

        protected override void EnviarDadosSerialBalanca(byte[] bytes)
        {
            // Port 0 with a length of 1, so only bytes[0] is sent, whatever the array holds.
            GertecMicroTerminalDeclaracoes.mt_sendbinserial(Id, 0, bytes, 1);
            Thread.Sleep(1000);
        }

        protected override string ObterDadosSerial()
        {
            var buffer = new byte[256];
            System.IntPtr ptr = default(System.IntPtr);

            // Decodes all 256 buffer bytes as ASCII whenever the call returns a positive value.
            return GertecMicroTerminalDeclaracoes.mt_getserial(Id, ref ptr, buffer) > 0
                       ? Encoding.ASCII.GetString(buffer)
                       : string.Empty;
        }

        protected override void LimparDisplay()
        {
            GertecMicroTerminalDeclaracoes.mt_formfeed(Id);
            Thread.Sleep(3);
        }

        protected override void PosicionarCursorDisplay(int linha, int coluna = 0)
        {
            GertecMicroTerminalDeclaracoes.mt_gotoxy(Id, linha, coluna);
            Thread.Sleep(3);
        }
    }
}
