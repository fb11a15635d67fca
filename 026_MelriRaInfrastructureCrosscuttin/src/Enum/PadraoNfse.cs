namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// Layout of the municipal service invoice (NFS-e) that the issuing city uses; it decides the date formats and flag codes of the file.
    /// </summary>
    public enum PadraoNfse
    {
        Nenhum = 0,
        RioBranco = 1,
        Criciuma = 2,
        CriciumaIss = 3,
        Cabedelo = 4,
        CabedeloIssBarueri = 5,
        IA = 6,
        Pereira = 7,
        CampinasIssDSF = 8,
        ItatibaIssDSF = 9,
        Maringa = 10,
        Padrao8 = 11,
        Padrao101Betha = 12,
        DIGIFRED = 13,
        Zenrizo = 14,
        Alfa_30 = 15
    }
}
