/*
 * Non-presential "other" presence option with code 9, implementing only INotaFiscalEletronica and
 * not the consumer-invoice interface.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor
{
    public class OperacaoNaoPresencialOutros : IndicadorPresencaComprador, INotaFiscalEletronica
    {
        public OperacaoNaoPresencialOutros() : base(9, "Operação não presencial, outros")
        { }
    }
}
