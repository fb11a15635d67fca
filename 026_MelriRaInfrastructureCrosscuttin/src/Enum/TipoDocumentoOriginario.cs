namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The kind of document a CT-e carries the goods of.
    /// </summary>
    public enum TipoDocumentoOriginario
    {
    }
}
