namespace MelriRa.Infrastructure.Crosscutting.Enum.ManifestosDocumentosFiscaisEletronicos
{
    /// <summary>
    /// The kind of cargo of an MDF-e.
    /// </summary>
    public enum TipoCargaEnum
    {
        ProdutosPerigosos = 0
    }
}
