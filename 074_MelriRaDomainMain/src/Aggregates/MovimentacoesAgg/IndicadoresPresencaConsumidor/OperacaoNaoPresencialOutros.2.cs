/*
 * A buyer-presence indicator with code 9, tagged only with the INotaFiscalEletronica interface.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor
{
    public class OperacaoNaoPresencialOutros : IndicadorPresencaComprador, INotaFiscalEletronica
    {
        public OperacaoNaoPresencialOutros() : base(9, "Operação não presencial, outros")
        { }
    }
}
