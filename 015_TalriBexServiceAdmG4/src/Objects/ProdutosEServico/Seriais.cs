/*
 * Pairs an item code with one serial string, both kept as given.
 */
namespace TalriBex.ServiceAdmG4.Objects.ProdutosEServico
{
    public class Seriais
    {
        public Seriais() { }
        public string Codigo { get; set; }
        public string Serial { get; set; }
    }
}
