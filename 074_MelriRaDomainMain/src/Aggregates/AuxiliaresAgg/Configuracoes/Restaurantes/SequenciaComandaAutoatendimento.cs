/*
 * Declares a SelecaoSequenciaMovimentacao setting, held by AutoatendimentoRestaurante, whose fixed
 * label names the numbering sequence for comandas entered through self-service.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Restaurantes {
    public class SequenciaComandaAutoatendimento : SelecaoSequenciaMovimentacao {
        public SequenciaComandaAutoatendimento(string referencia, string descricaoReferencia) : base(referencia, descricaoReferencia, "Sequência de numeração para comandas lançados pelo 'Autoatendimento'") {

        }

        public SequenciaComandaAutoatendimento() {
            this.Self = this;
        }
    }
}
