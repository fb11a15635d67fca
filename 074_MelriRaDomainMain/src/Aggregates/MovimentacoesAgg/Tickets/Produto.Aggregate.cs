/*
 * Holds a product's barcode, description and MongoDB ObjectId reference, set only through the
 * constructor or builder methods.
 */
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Tickets
{
	public partial class Produto 
	{
		public Produto()
		{
		}

		/// <summary>
		/// No argument is validated, and null strings are stored as given.
		/// </summary>
		public Produto(string codigoBarras,
							string descricao,
							ObjectId produtoServicoEmpresaReferencia)
		{
			this.CodigoBarras = codigoBarras;
			this.Descricao = descricao;
			this.ProdutoServicoEmpresaReferencia = produtoServicoEmpresaReferencia;
		}

		public virtual string CodigoBarras { get; protected set; }
		public virtual string Descricao { get; protected set; }
		public virtual ObjectId ProdutoServicoEmpresaReferencia { get; protected set; }
	}
}
