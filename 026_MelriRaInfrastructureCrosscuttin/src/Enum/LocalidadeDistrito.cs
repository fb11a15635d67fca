namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The district of a locality.
    /// </summary>
    public enum LocalidadeDistrito
    {
        Nenhum = 0,
        None = 1,
        NaoInformado = 2,
        RepublicaFederativaDoBrasil = 3
    }
}
