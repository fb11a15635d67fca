/*
 * Internet non-presential presence option with code 2, implementing only INotaFiscalEletronica, so
 * it is not an INotaFiscalConsumidorEletronica.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor
{
    public class OperacaoNaoPresencialPelaInternet : IndicadorPresencaComprador, INotaFiscalEletronica
    {
        public OperacaoNaoPresencialPelaInternet() : base(2, "Operação não presencial, pela Internet")
        { }
    }
}
