namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal
{
    /// <summary>
    /// Fiscal document model of a transport bill (CTRC, CT-e and the other carriage bills).
    /// </summary>
    public interface IModeloCtrc
    {
    }
}
