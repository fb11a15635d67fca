/*
 * Pairs a numeric Id with its string Codigo; Estoque holds one of these as a property.
 */
namespace TalriBex.ServiceAdmG4.Objects.ProdutosEServico
{
    public class Codigos_Enquadramento_Ipi
    {
        public int Id { get; set; }
        public string Codigo { get; set; }
    }
}
