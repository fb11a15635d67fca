/*
 * Holds the identifier and three text attributes of one Ecf, as carried by Vendas_Ecf.
 */
namespace TalriBex.ServiceAdmG4.Objects.Movimentacoes.Objects
{
    public class Ecf
    {
        public int Id_Ecf { get; set; }

        public string Ecf_Mod { get; set; }

        public string Ecf_Fab { get; set; }

        public string Ecf_Cx { get; set; }
    }
}
