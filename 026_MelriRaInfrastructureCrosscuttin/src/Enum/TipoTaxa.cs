namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The kind of a fee.
    /// </summary>
    public enum TipoTaxa
    {
        Percentual = 0,
        MeuCustoInformado = 1
    }
}
