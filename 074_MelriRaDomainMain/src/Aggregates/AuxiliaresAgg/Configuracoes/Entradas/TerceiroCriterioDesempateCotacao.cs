/*
 * Combo-box setting for the third tie-break criterion, built with only a label; its constructor
 * assigns Entrada to the instance itself.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Entradas
{
    public class TerceiroCriterioDesempateCotacao : ComboBox
    {
        public TerceiroCriterioDesempateCotacao()
            : base("Terceiro critério de desempate")
        {
            Entrada = this;
        }
    }
}
