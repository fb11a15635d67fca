namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    using IndicadoresPresencaConsumidor;

    /// <summary>
    /// Movement that says whether the buyer was present at the operation.
    /// </summary>
    public interface IMovimentacaoIndicadorPresencaComprador
    {
        IndicadorPresencaComprador IndicadorPresencaComprador { get; }
    }
}
