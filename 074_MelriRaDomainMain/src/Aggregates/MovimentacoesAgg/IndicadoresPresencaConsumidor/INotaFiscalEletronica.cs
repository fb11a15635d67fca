namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor
{
    /// <summary>
    /// Buyer-presence indicator that an NF-e may carry.
    /// </summary>
    public interface INotaFiscalEletronica
    {
    }
}
