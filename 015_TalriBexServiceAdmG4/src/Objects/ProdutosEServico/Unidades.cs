/*
 * Unit row: an integer Id, the Und code and its name.
 */
namespace TalriBex.ServiceAdmG4.Objects.ProdutosEServico
{
    public class Unidades
    {
        public Unidades() { }

        public int Id { get; set; }

        public string Und { get; set; }

        public string Nome { get; set; }
    }
}
