namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// How the base of the exempted ICMS is calculated.
    /// </summary>
    public enum TipoBaseCalculoDesonerado
    {
        TributarSobreValorBaseCalculoComDeducao = 0,
        Percentual = 1,
        ValorDeNota = 2
    }
}
