namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// Kind of charter of a passenger transport (tpFretamento of the CT-e OS): 1 casual, 2 continuous.
    /// </summary>
    public enum TipoFretamentoCte
    {
        NaoEspecificado = 0,
        Eventual = 1,
        Continuo = 2
    }
}
