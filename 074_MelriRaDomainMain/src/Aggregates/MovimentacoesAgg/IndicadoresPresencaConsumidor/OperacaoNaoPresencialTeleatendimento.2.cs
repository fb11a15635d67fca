/*
 * A buyer-presence indicator with code 3, tagged only with the INotaFiscalEletronica interface.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor
{
    public class OperacaoNaoPresencialTeleatendimento : IndicadorPresencaComprador, INotaFiscalEletronica
    {
        public OperacaoNaoPresencialTeleatendimento() : base(3, "Operação não presencial, Teleatendimento")
        { }
    }
}
