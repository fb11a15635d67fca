/*
 * A buyer-presence indicator with code 1, tagged with both the NF-e and NFC-e interfaces.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor
{
    public class OperacaoPresencial : IndicadorPresencaComprador, INotaFiscalEletronica, INotaFiscalConsumidorEletronica
    {
        public OperacaoPresencial() : base(1, "Operação presencial")
        { }
    }
}
