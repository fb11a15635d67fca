/*
 * Combo-box setting for the second tie-break criterion; its only constructor passes just the label
 * and assigns Entrada to the instance itself.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Entradas
{
    public class SegundoCriterioDesempateCotacao : ComboBox
    {
        public SegundoCriterioDesempateCotacao()
            : base("Segundo critério de desempate")
        {
            Entrada = this;
        }
    }
}
