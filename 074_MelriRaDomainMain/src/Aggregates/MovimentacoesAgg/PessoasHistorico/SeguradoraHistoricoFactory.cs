/*
 * Returns a new SeguradoraHistorico on each Criar call, taking no settings.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico {

    public class SeguradoraHistoricoFactory {
        public virtual SeguradoraHistorico Criar() {
            return new SeguradoraHistorico();
        }
    }
}
