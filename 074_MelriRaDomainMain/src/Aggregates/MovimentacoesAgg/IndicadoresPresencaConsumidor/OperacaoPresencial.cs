/*
 * In-person presence option with code 1, implementing both invoice-model interfaces so it fits
 * wherever either type is expected.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor
{
    public class OperacaoPresencial : IndicadorPresencaComprador, INotaFiscalEletronica, INotaFiscalConsumidorEletronica
    {
        public OperacaoPresencial() : base(1, "Operação presencial")
        { }
    }
}
