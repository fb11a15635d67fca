namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    using Infrastructure.Data.Core.Interfaces;

    /// <summary>
    /// Movement that has a free-text note.
    /// </summary>
    public interface IMovimentacaoObservacao
    {
        string Observacao { get; }
    }
}
