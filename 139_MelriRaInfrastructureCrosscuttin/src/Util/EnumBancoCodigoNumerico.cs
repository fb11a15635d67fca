namespace MelriRa.Infrastructure.Crosscutting.Boleto.Util
{
    /// <summary>
    /// FEBRABAN codes of the banks whose collection, distribution and issue kinds the slips load.
    /// </summary>
    public enum EnumBancoCodigoNumerico
    {
        BancoBrasil = 1,
        NordesteCodigoFebraban = 4,
        SantanderCNAB240 = 8,
        Santander = 33,
        Banrisul = 41,
        Banese = 47,
        Intermedium = 77,
        Ailos = 85,
        Credisis = 97,
        Caixa = 104,
        Cresol = 133,
        Unicred = 136,
        Btg = 208,
        Bradesco = 237,
        Itau = 341,
        SantanderCNAB400 = 353,
        Hsbc = 399,
        Safra = 422,
        Daycoval = 707,
        Sicredi = 748,
        Sicoob = 756
    }
}
