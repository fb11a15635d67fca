/*
 * Sector row with an integer code and its name.
 */
namespace TalriBex.ServiceAdmG4.Objects.ProdutosEServico
{
    public class Setores
    {
        public Setores() { }
        public int Codigo { get; set; }
        public string Setor { get; set; }
    }
}
