namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// How a presumed credit of the IBS/CBS is calculated.
    /// </summary>
    public enum TipoClassificacaoCalculoCreditoPresumido
    {
    }
}
