namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas
{
    /// <summary>
    /// Movement that has a direction (in or out) for the stock and the tax books.
    /// </summary>
    public interface ITipoMovimento
    {
    }
}
