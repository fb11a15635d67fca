/*
 * Immutable record linking a product's numeric code, the supplier's own product code as text and
 * the supplier's numeric code, all set once by the constructor.
 */
using TalriBex.Infra.Core.Attributes.PropertyHolding;

namespace TalriBex.ServiceAdmG4.Objects.ProdutosEServico
{
	public class RelacaoProdutoFornecedor
	{
		public RelacaoProdutoFornecedor(int codigoProduto, string codigoProdutoFornecedor, int codigoFornecedor)
		{
			CodigoProduto = codigoProduto;
			CodigoProdutoFornecedor = codigoProdutoFornecedor;
			CodigoFornecedor = codigoFornecedor;
		}

		[CSVProperty(0)]
		public int CodigoProduto { get; private set; }

		[CSVProperty(1)]
		public string CodigoProdutoFornecedor { get; private set; }

		[CSVProperty(2)]
		public int CodigoFornecedor { get; private set; }
	}
}
