/*
 * Source stock row. ProdutoServico reads it, and whether the Produto and Servico children are
 * present decides which fields get filled and how the item is typed.
 */
using System;
using System.Collections.Generic;

namespace TalriBex.ServiceNordetra.Objects.Estoques
{
    public class Tb_Estoque
    {
        public int Id_Estoque { get; set; }
        public int Id_Grupo { get; set; }
        public string Descricao { get; set; }
        public string Status { get; set; }
        public DateTime Dt_Cadast { get; set; }
        public double Prc_Venda { get; set; }
        public double Prc_Custo { get; set; }
        public string Id_TipoItem { get; set; }
        public string Id_Cti { get; set; }
        public string Uni_Medida { get; set; }
        public string Cfop { get; set; }
        public string Observacao { get; set; }
        public Tb_Est_Produto Produto { get; set; }
        public Tb_Est_Servico Servico { get; set; }
        public Tb_Est_Composicao Composicao { get; set; }
        public IEnumerable<Tb_Est_Serial> Seriais { get; set; }
    }
}
