namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// How PIS/COFINS is withheld.
    /// </summary>
    public enum TipoRetencaoPisCofins
    {
        NaoRetido = 0
    }
}
