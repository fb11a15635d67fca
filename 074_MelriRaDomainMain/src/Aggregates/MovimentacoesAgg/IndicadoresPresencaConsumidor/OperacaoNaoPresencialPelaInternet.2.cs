/*
 * A buyer-presence indicator with code 2, tagged only with the INotaFiscalEletronica interface.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor
{
    public class OperacaoNaoPresencialPelaInternet : IndicadorPresencaComprador, INotaFiscalEletronica
    {
        public OperacaoNaoPresencialPelaInternet() : base(2, "Operação não presencial, pela Internet")
        { }
    }
}
