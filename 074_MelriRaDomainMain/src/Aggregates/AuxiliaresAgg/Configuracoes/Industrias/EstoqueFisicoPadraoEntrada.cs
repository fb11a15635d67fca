/*
 * Declares a Selecao setting whose fixed label names the default physical stock used for product
 * entry.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Industrias {
    public class EstoqueFisicoPadraoEntrada : Selecao {
        public EstoqueFisicoPadraoEntrada(string referencia, string descricaoReferencia) : base(referencia, descricaoReferencia, "Estoque físico padrão para entrada de produto") {

        }

        /// <summary>
        /// Sets Self to this instance; the two-argument constructor leaves Self unassigned here.
        /// </summary>
        public EstoqueFisicoPadraoEntrada() {
            this.Self = this;
        }
    }
}
