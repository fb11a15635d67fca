/*
 * Holds a per-unit ad rem rate for a fuel item and derives the tax from the item's taxable
 * quantity. The item is stored by SetarItem and read lazily on each property access. Until an item
 * is set, QuantidadeTributada is zero.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Services.MovimentacoesSer;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
	public class PercentualTributadoMonofasicaPropriaSobreCombustiveis : Percentual, IGrupoIcms02, IPercentualMonofasico, IPercentualDigitado, IPercentual
	{
		protected IItemDocumentoAuxiliarProduto Item;

		public virtual decimal PercentualAdRem { get; protected set; } = 0;

		public virtual decimal QuantidadeTributada {
			get
			{
				var qtdConversao = Item?.Quantidade ?? 0;

				decimal? fatorConversao = Item?.ProdutoServico?.FatorUnidadeMedidaTributavel;

				var fator = fatorConversao ?? 0;

				// A missing factor, or one of zero or less, leaves the quantity unconverted. For
				// example, 10 units with factor 1.5 give 15, while 10 units with factor 0 stay 10.
				if (fator > 0)
				{
					return qtdConversao * fator;
				}

				return qtdConversao;
			}
		}

		/// <summary>
		/// Recomputed on each read from the current item and rate, so it changes if either changes.
		/// </summary>
		public virtual decimal ValorAdRem => CalculoService.CalcularValorImpostoUnidade(QuantidadeTributada, PercentualAdRem);

		public override void SetarItem(IItemDocumentoAuxiliarProduto item)
		{
			// Stored before delegating to base.SetarItem so that QuantidadeTributada can read it.
			Item = item;

			base.SetarItem(item);
		}

		public PercentualTributadoMonofasicaPropriaSobreCombustiveis()
		{
			PercentualAdRem = 0.00m;
		}
	}
}
