/*
 * Declares a Selecao setting whose fixed label names the default physical stock used for
 * components when a composition is assembled or disassembled.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Industrias {
    public class EstoqueFisicoPadraoComposicao : Selecao {
        public EstoqueFisicoPadraoComposicao(string referencia, string descricaoReferencia) : base(referencia, descricaoReferencia, "Estoque físico padrão para os componentes ao montar/desmontar composição") {

        }

        /// <summary>
        /// Sets Self to this instance; the two-argument constructor above does not assign Self in
        /// this class.
        /// </summary>
        public EstoqueFisicoPadraoComposicao() {
            this.Self = this;
        }
    }
}
