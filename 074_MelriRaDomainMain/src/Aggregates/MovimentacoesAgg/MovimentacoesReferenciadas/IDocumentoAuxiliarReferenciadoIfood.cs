namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas
{
    /// <summary>
    /// A referenced sales document that may come from an iFood order.
    /// </summary>
    public interface IDocumentoAuxiliarReferenciadoIfood
    {
    }
}
