/*
 * Telephone-service non-presential presence option with code 3, implementing only
 * INotaFiscalEletronica, so it is not an INotaFiscalConsumidorEletronica.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor
{
    public class OperacaoNaoPresencialTeleatendimento : IndicadorPresencaComprador, INotaFiscalEletronica
    {
        public OperacaoNaoPresencialTeleatendimento() : base(3, "Operação não presencial, Teleatendimento")
        { }
    }
}
