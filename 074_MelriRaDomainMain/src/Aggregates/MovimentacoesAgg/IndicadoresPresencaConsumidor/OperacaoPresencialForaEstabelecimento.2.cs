/*
 * A buyer-presence indicator with code 5, tagged with both INotaFiscalEletronica and
 * INotaFiscalConsumidorEletronica.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor
{
    public class OperacaoPresencialForaEstabelecimento : IndicadorPresencaComprador, INotaFiscalEletronica, INotaFiscalConsumidorEletronica
    {
        public OperacaoPresencialForaEstabelecimento() : base(5, "Operação presencial, fora do estabelecimento")
        { }
    }
}
