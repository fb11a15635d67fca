/*
 * Employee-to-role link; its Papel description decides the Pessoa types.
 */
namespace TalriBex.ServiceNordetra.Objects.Pessoas
{
    public class Tb_Func_Papel
    {
        public int Id_Funcionario { get; set; }
        public int Id_Papel { get; set; }
        public Tb_Func_Papel_Tipo_Sis Papel { get; set; }
    }
}
