/*
 * Combo-box setting for the default DANFE orientation of incoming NF-e.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.OrientacoesDanfe;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Entradas
{
    public class OrientacaoDanfeEntrada : ComboBox
    {
        /// <summary>
        /// Besides the label, passes a predicate that is true only for objects implementing
        /// IOrientacaoDanfeNFe.
        /// </summary>
        public OrientacaoDanfeEntrada()
            : base("Orientação padrão do DANFE para as NF-e de entrada", x => x is IOrientacaoDanfeNFe)
        {
            Entrada = this;
        }
    }
}
