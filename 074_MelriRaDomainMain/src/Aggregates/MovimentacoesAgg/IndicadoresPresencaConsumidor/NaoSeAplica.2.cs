/*
 * A buyer-presence indicator with code 0, tagged only with the INotaFiscalEletronica interface.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor
{
    public class NaoSeAplica : IndicadorPresencaComprador, INotaFiscalEletronica
    {
        public NaoSeAplica() : base(0, "Não se aplica (por exemplo, Nota Fiscal complementar ou de ajuste)")
        { }
    }
}
