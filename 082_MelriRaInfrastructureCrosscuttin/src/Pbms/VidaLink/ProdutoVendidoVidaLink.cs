/*
 * Turns an authorized product into the sale line that VidaLink expects: the barcode followed by a
 * two-digit quantity, exposed as Conteudo on a dynamic object.
 */
using System.Dynamic;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms.VidaLink
{
    public class ProdutoVendidoVidaLink : IProdutoVendido
    {
        public ProdutoVendidoVidaLink(ProdutoAutorizado produtoAutorizado)
        {
            CodigoBarras = produtoAutorizado.CodigoBarras;
            Quantidade = produtoAutorizado.Quantidade;
        }
        public string CodigoBarras { get; }
        public int Quantidade { get; }

        public dynamic Obter()
        {
            dynamic result = new ExpandoObject();
            // A quantity of 3 gives "03", while 100 or more produces three digits and makes the
            // line longer. VendaVidaLink reads this Conteudo member dynamically.
            result.Conteudo = CodigoBarras + Quantidade.ToString("00"); // a obrigação de formatar para dois demitros é do framework, nao deles.
            return result;
        }
    }
}
