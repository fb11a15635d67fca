/*
 * Source chart-of-accounts row. PlanoContaLista reads the status, description, dotted code, SPED
 * code and id.
 */
namespace TalriBex.ServiceNordetra.Objects.PagamentosRecebimentos
{
    public class Tb_Plano_Contas
    {
        public int IdCtaPla { get; set; }
        public string Status { get; set; }
        public string Descricao { get; set; }
        public string Cod_Conta { get; set; }
        public string Cod_Pai { get; set; }
        public string Cod_Sped { get; set; }
    }
}
