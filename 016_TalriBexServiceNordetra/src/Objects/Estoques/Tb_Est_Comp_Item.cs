/*
 * One row of a composition. ProdutoServico reads Qtd_Item and the stock id through Identificador.
 */
namespace TalriBex.ServiceNordetra.Objects.Estoques
{
    public class Tb_Est_Comp_Item
    {
        public int Id_ItemComp { get; set; }
        public double Qtd_Item { get; set; }
        public int Id_Composicao { get; set; }
        public int Id_Identificador { get; set; }
        public Tb_Est_Identificador Identificador { get; set; }
    }
}
