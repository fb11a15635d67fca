/*
 * Header of a stock composition. Its Itens collection is what ProdutoServico turns into
 * ComposicaoItem entries.
 */
using System.Collections.Generic;

namespace TalriBex.ServiceNordetra.Objects.Estoques
{
    public class Tb_Est_Composicao
    {
        public int Id_Composicao { get; set; }
        public string Descricao { get; set; }
        public int Id_Identificador { get; set; }
        public IEnumerable<Tb_Est_Comp_Item> Itens { get; set; }
    }
}
