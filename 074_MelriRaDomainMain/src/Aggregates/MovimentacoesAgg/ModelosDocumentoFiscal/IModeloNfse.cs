namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal
{
    /// <summary>
    /// Fiscal document model of a service invoice.
    /// </summary>
    public interface IModeloNfse
    {
    }
}
