/*
 * Combo-box setting with only a fixed label; its single constructor also assigns the inherited
 * Entrada to this instance.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Entradas
{
    public class CustoBaseFormacaoPrecoVenda : ComboBox
    {
        public CustoBaseFormacaoPrecoVenda()
            : base("Custo base para formação do preço de venda")
        {
            Entrada = this;
        }
    }
}
