/*
 * Presence option with code 0 for cases where presence does not apply, implementing only
 * INotaFiscalEletronica and not the consumer-invoice interface.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor
{
    public class NaoSeAplica : IndicadorPresencaComprador, INotaFiscalEletronica
    {
        public NaoSeAplica() : base(0, "Não se aplica (por exemplo, Nota Fiscal complementar ou de ajuste)")
        { }
    }
}
