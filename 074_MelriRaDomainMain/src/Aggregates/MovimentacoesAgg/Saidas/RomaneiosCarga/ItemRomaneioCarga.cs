/*
 * Holds one item record with two ObjectId references, a quantity, a gross-weight total and
 * descriptive text fields, filled through a fluent builder. Criar returns an empty, unvalidated
 * instance, and each Com method sets one property on that same instance and returns it so calls
 * can be chained. Build is called last: it copies every value into a new instance through the
 * validating constructor, so the checks run only at that point.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.RomaneiosCarga
{
	public class ItemRomaneioCarga
	{
		public virtual ObjectId MovimentacaoReferencia
		{
			get;
			protected set;
		}

		public virtual ObjectId ProdutoEmpresaReferencia
		{
			get;
			protected set;
		}

		public virtual decimal Quantidade
		{
			get;
			protected set;
		}

		public virtual string ProdutoDescricao
		{
			get;
			protected set;
		}

		public virtual string CodigoInterno
		{
			get;
			protected set;
		}

		public virtual string UnidadeMedida
		{
			get;
			protected set;
		}

		public virtual string Localizacao
		{
			get;
			protected set;
		}

		public virtual decimal TotalPesoBruto
		{
			get;
			protected set;
		}

		public virtual string InformacaoAdicional
		{
			get;
			protected set;
		}

		/// <summary>
		/// Skips every check, so an instance from Criar may hold default references until Build
		/// validates a copy.
		/// </summary>
		private ItemRomaneioCarga()
		{
		}

		private ItemRomaneioCarga(ObjectId movimentacaoreferencia, ObjectId produtoempresareferencia, decimal quantidade, string produtodescricao, string codigointerno, string unidademedida, string localizacao, decimal totalPesoBruto, string informacaoAdicional)
		{
			// Only the two references are checked here; quantity, weight and the strings are
			// accepted as given, including zero, negative and null values.
			AssertionConcern.AssertArgumentFalse(HelperObjectId.IsDefaultOrEmpty(movimentacaoreferencia), string.Format(Messages.exception_Invalido, "MovimentacaoReferencia", this.GetType().Name));
			AssertionConcern.AssertArgumentFalse(HelperObjectId.IsDefaultOrEmpty(produtoempresareferencia), string.Format(Messages.exception_Invalido, "ProdutoEmpresaReferencia", this.GetType().Name));
			this.MovimentacaoReferencia = movimentacaoreferencia;
			this.ProdutoEmpresaReferencia = produtoempresareferencia;
			this.Quantidade = quantidade;
			this.ProdutoDescricao = produtodescricao;
			this.CodigoInterno = codigointerno;
			this.UnidadeMedida = unidademedida;
			this.Localizacao = localizacao;
			this.TotalPesoBruto = totalPesoBruto;
			this.InformacaoAdicional = informacaoAdicional;
		}

		/// <summary>
		/// Returns a separate object, so later Com calls on the builder do not change the built
		/// item. Calling it before both references are set fails the first or second assertion in
		/// the constructor.
		/// </summary>
		public virtual ItemRomaneioCarga Build()
		{
			return new ItemRomaneioCarga(this.MovimentacaoReferencia, this.ProdutoEmpresaReferencia, this.Quantidade, this.ProdutoDescricao, this.CodigoInterno, this.UnidadeMedida, this.Localizacao, this.TotalPesoBruto, this.InformacaoAdicional);
		}

		public static ItemRomaneioCarga Criar()
		{
			return new ItemRomaneioCarga();
		}

		/// <summary>
		/// The parsed value is not checked here; whatever TryParseReferencia returns is only
		/// validated when Build runs.
		/// </summary>
		public virtual ItemRomaneioCarga ComMovimentacaoReferencia(string movimentacaoreferencia)
		{
			this.MovimentacaoReferencia = HelperObjectId.TryParseReferencia(movimentacaoreferencia);
			return this;
		}

		public virtual ItemRomaneioCarga ComProdutoEmpresaReferencia(string produtoempresareferencia)
		{
			this.ProdutoEmpresaReferencia = HelperObjectId.TryParseReferencia(produtoempresareferencia);
			return this;
		}

		/// <summary>
		/// No range check, so any decimal is stored, and Build does not reject it either.
		/// </summary>
		public virtual ItemRomaneioCarga ComQuantidade(decimal quantidade)
		{
			this.Quantidade = quantidade;
			return this;
		}

		public virtual ItemRomaneioCarga ComProdutoDescricao(string produtodescricao)
		{
			this.ProdutoDescricao = produtodescricao;
			return this;
		}

		public virtual ItemRomaneioCarga ComCodigoInterno(string codigointerno)
		{
			this.CodigoInterno = codigointerno;
			return this;
		}

		public virtual ItemRomaneioCarga ComUnidadeMedida(string unidademedida)
		{
			this.UnidadeMedida = unidademedida;
			return this;
		}

		public virtual ItemRomaneioCarga ComLocalizacao(string localizacao)
		{
			this.Localizacao = localizacao;
			return this;
		}

		public virtual ItemRomaneioCarga ComTotalPesoBruto(decimal totalPesoBruto)
		{
			this.TotalPesoBruto = totalPesoBruto;
			return this;
		}

		public virtual ItemRomaneioCarga ComInformacaoAdicional(string informacaoAdicional)
		{
			this.InformacaoAdicional = informacaoAdicional;
			return this;
		}
	}
}
