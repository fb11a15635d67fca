/*
 * Settable record holding a code, a group and a description, all as strings.
 */
namespace TalriBex.ServiceAdmG4.Objects.ProdutosEServico
{
    public class Grupos_Novos
    {
        public string Codigo { get; set; }
        public string Grupo { get; set; }
        public string Descricao { get; set; }
    }
}
