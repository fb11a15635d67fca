/*
 * Card administrator row linked to a client through Id_Cliente.
 */
namespace TalriBex.ServiceNordetra.Objects.Pessoas
{
    public class Tb_Cartao_Administradora
    {
        public int Id_Administradora { get; set; }
        public int Id_Cliente { get; set; }
        public string Descricao { get; set; }
    }
}
