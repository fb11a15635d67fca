/*
 * In-person presence option outside the establishment, with code 5; it implements both
 * INotaFiscalEletronica and INotaFiscalConsumidorEletronica, so either interface type accepts it.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor
{
    public class OperacaoPresencialForaEstabelecimento : IndicadorPresencaComprador, INotaFiscalEletronica, INotaFiscalConsumidorEletronica
    {
        public OperacaoPresencialForaEstabelecimento() : base(5, "Operação presencial, fora do estabelecimento")
        { }
    }
}
