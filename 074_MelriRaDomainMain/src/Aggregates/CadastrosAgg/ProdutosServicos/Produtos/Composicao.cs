/*
 * Models a product made up of a list of components, on top of the general product data passed to
 * Produto. The main constructor forwards every other argument to the base class and rejects an
 * empty component list. The proxy property builds a lightweight summary of the product, tagged as
 * a composition. PreencherProdutos hands the same product collection to each component so that
 * each one can resolve its own product, then returns this instance.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.ProdutosServicos;
using System.Collections.Generic;
using MongoDB.Bson;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos
{
	using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Linhas;
	using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Marcas;
	using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.IntervalosValidade;
	using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado.CamposPersonalizado;
	using MelriRa.Domain.Main.Aggregates.CadastrosAgg.UnidadesMedida;
	using MelriRa.Domain.Main.Resources;
	using MelriRa.Infrastructure.Crosscutting;
	using MelriRa.Infrastructure.Crosscutting.Enum;
	using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresArredondamentoTruncamento;
	using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresProducaoPropriaTerceiro;
	using MelriRa.Infrastructure.Crosscutting.Model.UnidadesFarmacotecnicas;
	using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.GenerosItem;
	using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.TiposItem;
	using MelriRa.Infrastructure.Crosscutting.Validation;
	using System;
	/// <summary>
	/// Adds the component list and a composition-specific proxy to the inherited product behaviour.
	/// </summary>
	public class Composicao : Produto
	{
		#region Construtores

		/// <summary>
		/// Every argument except componentes goes unchanged to the Produto constructor, which runs
		/// before the component check below.
		/// </summary>
		public Composicao(IEnumerable<Componente> componentes, string codigoBarras, string codigoBarrasTributavel, byte[] imagem, decimal pesoLiquido, decimal pesoBruto, bool pesavel, IntervaloValidade intervaloValidade, Marca marca, string codigoFabricante, Linha linha, string codigoInterno, string descricao, string caracteristica, string codigoContabil, string codigoContabilEntrada, GeneroItem generoItem, IndicadorArredondamentoTruncamento indicadorArredondamentoTruncamento, IndicadorProducaoPropriaTerceiro indicadorProducaoPropriaTerceiro, string observacao, int diasPrimeiroContatoPosVenda, decimal percentualCashback, TipoItem tipoItem, UnidadeMedida unidadeMedida, UnidadeMedida unidadeMedidaTributavel, decimal fatorUnidadeMedidaTributavel, ObjectId subGrupoReferencia, string codigoIMendes, string descricaoIMendes, bool refeicao, bool inativarSaneamento, bool inativarSaneamentoAutomatizado, bool codigoBarrasArtificial, IEnumerable<CodigoBarraAlternativo> codigosBarrasAlternativos, IEnumerable<ItemFatorConversaoSaida> fatoresConversaoSaida, ObjectId informacaoNutricionalReferencia, ObjectId informacaoExtraReferencia, string link, decimal precoUnitarioApresentacao, decimal quantidadeUnidadeFarmacotecnica, UnidadeFarmacotecnica unidadeFarmacotecnica, IEnumerable<ICampoPersonalizado> camposPersonalizados = null, bool ativo = true, TimeSpan versao = default(TimeSpan), ObjectId id = default(ObjectId)) :
				base(codigoBarras, codigoBarrasTributavel, imagem, pesoLiquido, pesoBruto, pesavel, intervaloValidade, marca, codigoFabricante, linha, codigoInterno, descricao, caracteristica, codigoContabil, codigoContabilEntrada, generoItem, indicadorArredondamentoTruncamento, indicadorProducaoPropriaTerceiro, observacao, diasPrimeiroContatoPosVenda, percentualCashback, tipoItem, unidadeMedida, unidadeMedidaTributavel, fatorUnidadeMedidaTributavel, subGrupoReferencia, codigoIMendes, descricaoIMendes, refeicao, codigoBarrasArtificial, inativarSaneamento, inativarSaneamentoAutomatizado, codigosBarrasAlternativos, fatoresConversaoSaida, informacaoNutricionalReferencia, informacaoExtraReferencia, link, precoUnitarioApresentacao, quantidadeUnidadeFarmacotecnica, unidadeFarmacotecnica, camposPersonalizados, ativo, versao, id)
		{
			// Materializes the sequence once, so the emptiness check and the stored value use the
			// same list.
			var componentesList = componentes.ToListEmptyWhenNull();
			// Throws when the list has no items, with a message naming "Componentes" and the
			// runtime type. A list with zero components is rejected, while one component is
			// enough.
			AssertionConcern.AssertArgumentFalse(!componentesList.Any(), string.Format(Messages.exception_Invalido, "Componentes", GetType().Name));

			// Stores the materialized list rather than the caller's enumerable, so later
			// enumerations never re-run a lazy query.
			Componentes = componentesList;
		}

		/// <summary>
		/// Skips the component check and leaves Componentes unassigned in this class.
		/// </summary>
		public Composicao() { }

		#endregion

		#region Propriedades

		/// <summary>
		/// Only this class and its subclasses can replace the list. In this file, only the
		/// validating constructor assigns it.
		/// </summary>
		public virtual IEnumerable<Componente> Componentes { get; protected set; }

		public override IProdutoServicoProxy ProdutoServicoProxy
		{
			get
			{
				// A new proxy is built on every read. A missing unit of measure is passed as a
				// null proxy instead of being dereferenced, and Id is sent in its string form.
				return ProdutoServicoProxyFactory.Init()
						.SetarTipoProdutoServico(TipoProdutoServico.Composicao)
						.SetarId(Id.ToString())
						.SetarCodigoInterno(CodigoInterno)
						.SetarCodigoBarras(CodigoBarras)
						.SetarCodigoBarrasTributavel(CodigoBarrasTributavel)
						.SetarDescricao(Descricao)
						.SetarUnidadeMedida(UnidadeMedida != null ? UnidadeMedida.UnidadeMedidaProxy : null)
						.SetarUnidadeMedidaTributavel(UnidadeMedidaTributavel != null ? UnidadeMedidaTributavel.UnidadeMedidaProxy : null)
						.SetarFatorUnidadeMedidaTributavel(FatorUnidadeMedidaTributavel)
						.SetarObservacao(Observacao)
						.Criar();
			}
		}

		#endregion

		#region Métodos de Instância

		/// <summary>
		/// Each component receives the full product collection and picks out its own product. The
		/// method returns this instance so calls can be chained.
		/// </summary>
		public virtual Composicao PreencherProdutos(IEnumerable<ProdutoServico> produtos)
		{
			// Iterates the stored list. This assumes Componentes was assigned by the validating
			// constructor or set later.
			foreach (var componente in Componentes)
				componente.PreencherProduto(produtos);

			return this;
		}

		#endregion
	}
}
