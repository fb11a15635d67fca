/*
 * Declares a Selecao setting whose fixed label names the default physical stock used for product
 * output.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Industrias {
    public class EstoqueFisicoPadraoSaida : Selecao {
        public EstoqueFisicoPadraoSaida(string referencia, string descricaoReferencia) : base(referencia, descricaoReferencia, "Estoque físico padrão para saída de produto") {

        }
        

        /// <summary>
        /// Sets Self to this instance; the two-argument constructor leaves Self unassigned here.
        /// </summary>
        public EstoqueFisicoPadraoSaida() {
            this.Self = this;
        }
    }
}
