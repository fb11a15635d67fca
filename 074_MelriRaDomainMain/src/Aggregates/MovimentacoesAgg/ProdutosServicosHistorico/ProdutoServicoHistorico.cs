/*
 * Holds the attributes of a product or service (reference id, codes, units, percentages,
 * indicators, type) and derives its commission and its taxable unit, quantity and price from them.
 * Setters are protected, so after construction only the two commission methods change state, and
 * both touch only PercentualComissao. All three taxable helpers depend on
 * FatorUnidadeMedidaTributavel: a factor of zero or less means the commercial unit, quantity and
 * unit price are used unchanged.
 */
using MelriRa.Infrastructure.Crosscutting.Helpers;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresProducaoPropriaTerceiro;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresArredondamentoTruncamento;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MongoDB.Bson;
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico
{
	public class ProdutoServicoHistorico
	{
		#region Propriedades

		/// <summary>
		/// Id produto servicoOrigem
		/// </summary>
		public virtual ObjectId ProdutoServicoReferencia { get; protected set; }
		public virtual string CodigoInterno { get; protected set; }
		public virtual string Descricao { get; protected set; }
		public virtual UnidadeMedidaHistorico UnidadeMedida { get; protected set; }
		public virtual UnidadeMedidaHistorico UnidadeMedidaTributavel { get; protected set; }
		public virtual decimal FatorUnidadeMedidaTributavel { get; protected set; }
		public virtual decimal PercentualComissao { get; protected set; }
		public virtual decimal PercentualCashback { get; protected set; }
		public virtual IndicadorArredondamentoTruncamento IndicadorArredondamentoTruncamento { get; protected set; }
		public virtual IndicadorProducaoPropriaTerceiro IndicadorProducaoPropriaTerceiro { get; protected set; }
		public virtual string CodigoContabil { get; protected set; }
		public virtual string CodigoContabilEntrada { get; protected set; }
		public virtual TipoProdutoServico Tipo { get; protected set; }
		public virtual string Observacao { get; protected set; }

		#endregion Propriedades

		#region Construtores

		/// <summary>
		/// Leaves every property at its default (null references, zero decimals), so
		/// ObterUnidadeMedidaTributavel throws until UnidadeMedida is set.
		/// </summary>
		public ProdutoServicoHistorico()
		{

		}

		public ProdutoServicoHistorico(ObjectId produtoServicoReferencia, string codigoInterno, string descricao
			, UnidadeMedidaHistorico unidadeMedida, UnidadeMedidaHistorico unidadeMedidaTributavel
			, decimal fatorUnidadeMedidaTributavel, decimal percentualComissao, decimal percentualCashback
			, IndicadorArredondamentoTruncamento indicadorArredondamentoTruncamento, IndicadorProducaoPropriaTerceiro indicadorProducaoPropriaTerceiro
			, string codigoContabil, string codigoContabilEntrada, TipoProdutoServico tipo, string observacao)
		{
			ProdutoServicoReferencia = produtoServicoReferencia;
			CodigoInterno = codigoInterno;
			Descricao = descricao;
			UnidadeMedida = unidadeMedida;
			UnidadeMedidaTributavel = unidadeMedidaTributavel;
			FatorUnidadeMedidaTributavel = fatorUnidadeMedidaTributavel;
			PercentualComissao = percentualComissao;
			PercentualCashback = percentualCashback;
			IndicadorArredondamentoTruncamento = indicadorArredondamentoTruncamento;
			IndicadorProducaoPropriaTerceiro = indicadorProducaoPropriaTerceiro;
			CodigoContabil = codigoContabil;
			CodigoContabilEntrada = codigoContabilEntrada;
			Tipo = tipo;
			Observacao = observacao;
		}

		#endregion

		#region Métodos

		/// <summary>
		/// Picks the first positive value in this order: item price-table commission, then
		/// price-table commission, then the current percentage, then the seller's commission.
		/// Example: item 0, table 3, current 5, seller 2 gives 3. With all the others at zero or
		/// less, the seller's value is taken even if it is zero.
		/// </summary>
		public virtual void VerificarPercentualComissao(decimal comissaoVendedor, decimal comissaoTabelaPreco,
			decimal comissaoItemTabelaPreco)
		{
			PercentualComissao = comissaoItemTabelaPreco > 0
				? comissaoItemTabelaPreco
				: comissaoTabelaPreco > 0
					? comissaoTabelaPreco
					: PercentualComissao > 0 ? PercentualComissao : comissaoVendedor;
		}

		public virtual void SetarPercentualComissaoTabelaPreco(decimal percentualComissaoTabelaPreco)
		{
			// Overwrites unconditionally, even with zero or a negative value, unlike the priority
			// check above.
			PercentualComissao = percentualComissaoTabelaPreco;
		}

		public virtual string ObterUnidadeMedidaTributavel()
		{
			// Without a taxable unit the commercial unit's Sigla is returned, so UnidadeMedida
			// must then be non-null.
			return UnidadeMedidaTributavel == null
				? UnidadeMedida.Sigla
				: UnidadeMedidaTributavel.Sigla;
		}

		public virtual decimal ObterQuantidadeTributavel(decimal quantidade)
		{
			if (FatorUnidadeMedidaTributavel <= 0)
				return quantidade;

			// Example: quantity 3 with factor 12 gives 36 taxable units.
			return quantidade * FatorUnidadeMedidaTributavel;
		}

		public virtual decimal ObterPrecoUnidadeTributavel(decimal quantidade, decimal precoUnitario,
			decimal totalBruto)
		{
			if (FatorUnidadeMedidaTributavel <= 0)
				return precoUnitario;

			// Spreads the gross total over the taxable quantity: 120 / (3 × 12) ≈ 3.33. A zero
			// quantity with a positive factor throws DivideByZeroException.
			return totalBruto / (quantidade * FatorUnidadeMedidaTributavel);
		}

		#endregion
	}
}
