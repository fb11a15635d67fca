namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// How a fuel tank's stock is measured: by the pump's totalizer (encerrante) or by an analog
    /// gauge.
    /// </summary>
    public enum TipoMedicao
    {
        Encerrante = 0,
        Analogica = 1
    }
}
