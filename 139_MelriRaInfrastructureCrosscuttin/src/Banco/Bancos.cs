/*
 * FEBRABAN bank codes are held as int constants, so leading zeros are dropped here and restored by
 * formatting: the 000 format in AbstractBanco.ToString turns 1 into 001. Banco's factory table is
 * keyed on these constants.
 */
namespace MelriRa.Infrastructure.Crosscutting.Boleto.Banco
{
    /// <summary>
    /// FEBRABAN codes of the banks the slips are issued for. The Santander group has three.
    /// </summary>
    public static class Bancos
    {
        public const int BancoDoBrasil = 1;
        public const int BancoDoNordeste = 4;
        public const int SantanderArgentina = 8;
        public const int Santander = 33;
        public const int Banrisul = 41;
        public const int BancoDoEstadoDeSergipe = 47;
        public const int BcoIntermedium = 77;
        public const int BancoAilos = 85;
        public const int BcoCredisis = 97;
        public const int CaixaEconomica = 104;
        public const int BcoCresol = 133;
        public const int Unicred = 136;
        public const int BTGPactual = 208;
        public const int Bradesco = 237;
        public const int Itau = 341;
        /// <summary>
        /// Maps to BancoSantander, which reports 33, as SantanderArgentina does too.
        /// </summary>
        public const int SantanderMaringa = 353;
        public const int Hsbc = 399;
        public const int BancoSafra = 422;
        public const int BcoDaycoval = 707;
        public const int Sicredi = 748;
        public const int Sicoob = 756;
    }
}
