/*
 * Fluent builder for Produto: Criar starts from an empty instance, and each Com method sets one
 * value and then returns a fresh copy made by Build.
 */
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Tickets
{
	public partial class Produto
	{
		public static Produto Criar()
		{
			return new Produto();
		}

		/// <summary>
		/// The receiver changes too, so in Criar().ComCodigoBarras(a).ComDescricao(b) the barcode a
		/// carries into the last copy.
		/// </summary>
		public virtual Produto ComCodigoBarras(string codigoBarras)
		{
			this.CodigoBarras = codigoBarras;
			return this.Build();
		}
		public virtual Produto ComDescricao(string descricao)
		{
			this.Descricao = descricao;
			return this.Build();
		}
		public virtual Produto ComProdutoServicoEmpresaReferencia(ObjectId produtoServicoEmpresaReferencia)
		{
			this.ProdutoServicoEmpresaReferencia = produtoServicoEmpresaReferencia;
			return this.Build();
		}

		public virtual Produto Build()
		{
			return new Produto(this.CodigoBarras,
								this.Descricao,
								this.ProdutoServicoEmpresaReferencia);
		}
	}
}
