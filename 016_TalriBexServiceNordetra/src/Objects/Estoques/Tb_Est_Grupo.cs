/*
 * Stock group row whose id is referenced by Tb_Estoque.Id_Grupo.
 */
namespace TalriBex.ServiceNordetra.Objects.Estoques
{
    public class Tb_Est_Grupo
    {
        public int Id_Grupo { get; set; }
        public string Descricao { get; set; }
    }
}
