namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The kind of file exported for the Fortes accounting layout.
    /// </summary>
    public enum TipoArquivoFortes
    {
        Fiscal = 0,
        Entradas = 1,
        Saidas = 2,
        FortesBalanca = 3
    }
}
