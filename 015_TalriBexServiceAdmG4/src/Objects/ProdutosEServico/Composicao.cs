/*
 * One component line with the item Codigo, Produto, Tipo and a double Qtd that allows fractional
 * quantities.
 */
namespace TalriBex.ServiceAdmG4.Objects.ProdutosEServico
{
    public class Composicao
    {
        public string Codigo { get; set; }
        public string Produto { get; set; }
        public string Tipo { get; set; }
        public double Qtd { get; set; }
    }
}
