namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    /// <summary>
    /// Movement that brings goods or services in: purchases and their documents.
    /// </summary>
    public interface IMovimentacaoEntrada
    {
    }
}
