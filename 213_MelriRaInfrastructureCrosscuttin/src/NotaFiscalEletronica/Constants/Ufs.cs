/*
 * Integer constants for Brazilian state codes, plus two codes, 902 and 904, that match the entries
 * WebserviceEnderecador selects for its two contingency emission types.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Constants
{
    public class Ufs
    {
        public const int Acre = 12;
        public const int Alagoas = 27;
        public const int Amapa = 16;
        public const int Amazonas = 13;
        public const int Bahia = 29;
        public const int Ceara = 23;
        public const int DistritoFederal = 53;
        public const int EspiritoSanto = 32;
        public const int Goias = 52;
        public const int Maranhao = 21;
        public const int MatoGrosso = 51;
        public const int MatoGrossoDoSul = 50;
        public const int MinasGerais = 31;
        public const int Parana = 41;
        public const int Paraiba = 25;
        public const int Para = 15;
        public const int Pernambuco = 26;
        public const int Piaui = 22;
        public const int RioGrandeDoNorte = 24;
        public const int RioGrandeDoSul = 43;
        public const int RioDeJaneiro = 33;
        public const int Rondonia = 11;
        public const int Roraima = 14;
        public const int SantaCatarina = 42;
        public const int Sergipe = 28;
        public const int SaoPaulo = 35;
        public const int Tocantins = 17;

        /// <summary>
        /// WebserviceEnderecador compares CodigoIBGE with the literals 902 and 904, not with these
        /// constants, so changing the values here does not change that lookup.
        /// </summary>
        public const int SVCRS = 902;
        public const int SVCAN = 904;
    }
}
