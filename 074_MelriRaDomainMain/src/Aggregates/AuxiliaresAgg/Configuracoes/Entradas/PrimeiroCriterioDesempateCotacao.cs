/*
 * Combo-box setting for the first tie-break criterion, built with only a label; its constructor
 * assigns the inherited Entrada to this instance.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Entradas
{
    public class PrimeiroCriterioDesempateCotacao : ComboBox
    {
        public PrimeiroCriterioDesempateCotacao()
            : base("Primeiro critério de desempate")
        {
            Entrada = this;
        }
    }
}
