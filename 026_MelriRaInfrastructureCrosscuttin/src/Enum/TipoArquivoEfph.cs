namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The kind of file exported for the EFPH accounting layout.
    /// </summary>
    public enum TipoArquivoEfph
    {
        Efv = 0,
        Efph = 1,
        Entradas = 2,
        Mercadorias = 3
    }
}
