/*
 * Implements ISeguradoraProxy while declaring no members of its own.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico {
    using MelriRa.Infrastructure.Crosscutting.Model.Pessoas;

    public class SeguradoraHistorico : ISeguradoraProxy {
        public SeguradoraHistorico() {
        }
    }
}
