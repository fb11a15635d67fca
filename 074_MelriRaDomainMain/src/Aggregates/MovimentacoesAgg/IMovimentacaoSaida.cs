namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    /// <summary>
    /// Movement that takes goods or services out: a sale, its documents and its returns.
    /// </summary>
    public interface IMovimentacaoSaida
    {
    }
}
