/*
 * Role type; the first letter of Descricao, V or T, is what Pessoa checks.
 */
namespace TalriBex.ServiceNordetra.Objects.Pessoas
{
    public class Tb_Func_Papel_Tipo_Sis
    {
        public int Id_Papel { get; set; }
        public string Descricao { get; set; }
    }
}
