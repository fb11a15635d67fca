/*
 * A buyer-presence indicator with code 4, tagged only with the INotaFiscalConsumidorEletronica
 * interface.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor
{
    public class NfceEmOperacaoComEntregaADomicilio : IndicadorPresencaComprador, INotaFiscalConsumidorEletronica
    {
        public NfceEmOperacaoComEntregaADomicilio() : base(4, "NFC-e em operação com entrega a domicílio")
        { }
    }
}
