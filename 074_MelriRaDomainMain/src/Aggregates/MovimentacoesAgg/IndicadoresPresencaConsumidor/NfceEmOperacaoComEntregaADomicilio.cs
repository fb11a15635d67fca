/*
 * Presence option with code 4 for NFC-e home delivery; it implements only
 * INotaFiscalConsumidorEletronica, so it is not usable where INotaFiscalEletronica is expected.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor
{
    public class NfceEmOperacaoComEntregaADomicilio : IndicadorPresencaComprador, INotaFiscalConsumidorEletronica
    {
        public NfceEmOperacaoComEntregaADomicilio() : base(4, "NFC-e em operação com entrega a domicílio")
        { }
    }
}
