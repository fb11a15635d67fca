namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor
{
    /// <summary>
    /// Buyer-presence indicator that an NFC-e may carry.
    /// </summary>
    public interface INotaFiscalConsumidorEletronica
    {
    }
}
