namespace MelriRa.Infrastructure.Crosscutting.Enum.ManifestosDocumentosFiscaisEletronicos
{
    /// <summary>
    /// The kind of a payment component of an MDF-e.
    /// </summary>
    public enum TipoComponentePagamentoEnum
    {
        Outros = 0
    }
}
