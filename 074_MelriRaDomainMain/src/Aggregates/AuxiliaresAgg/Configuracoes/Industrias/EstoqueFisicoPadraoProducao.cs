/*
 * Declares a Selecao setting whose fixed label names the default physical stock used for
 * production.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Restaurantes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Industrias {
    public class EstoqueFisicoPadraoProducao : Selecao {
        /// <summary>
        /// Callers supply only the reference and its description, and the label is always this
        /// fixed text passed as the third base argument.
        /// </summary>
        public EstoqueFisicoPadraoProducao(string referencia, string descricaoReferencia) : base(referencia, descricaoReferencia, "Estoque físico padrão para produção") {

        }

        public EstoqueFisicoPadraoProducao() {
            this.Self = this;
        }
    }
}
