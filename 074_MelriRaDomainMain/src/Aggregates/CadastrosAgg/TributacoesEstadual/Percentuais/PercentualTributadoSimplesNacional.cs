/*
 * Holds the Simples Nacional credit rate for an item and derives the credit amount and its base
 * from the item's ValorParaCalculoBaseImposto through CalculoService. The item arrives through
 * SetarItem, and the rate only through AplicarPercentualSimplesNacional. Until an item is set,
 * both derived values are computed from zero.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Resources;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    public class PercentualTributadoSimplesNacional : Percentual, IGrupoIcmsSn101, IPercentualSimplesNacional, IPercentualDigitado, IPercentual
    {
        /// <summary>
        /// Set only by SetarItem. While it is null, the credit getters fall back to zero as the
        /// value.
        /// </summary>
        protected IItemDocumentoAuxiliarProduto Item;

        public virtual decimal PercentualSimplesNacional { get; protected set; }

        public virtual decimal ValorCreditoSimplesNacional
            => CalculoService.CalcularValorImposto(Item?.ValorParaCalculoBaseImposto ?? decimal.Zero, PercentualSimplesNacional);

        public virtual decimal ValorBaseCalculoCreditoSimplesNacional
            => CalculoService.CalcularBaseCalculoImposto(Item?.ValorParaCalculoBaseImposto ?? decimal.Zero, PercentualSimplesNacional);

        #region Overrides of Percentual

        public override void SetarItem(IItemDocumentoAuxiliarProduto itemProduto)
        {
            base.SetarItem(itemProduto);
            // Stored after the base call so the credit properties here can read the item.
            Item = itemProduto;
        }

        #endregion

        public virtual void AplicarPercentualSimplesNacional(decimal percentual)
        {
            // Only strictly positive rates pass. Zero or a negative value fails the assertion with
            // a message naming the property and the runtime type.
            AssertionConcern.AssertArgumentFalse(percentual <= decimal.Zero, string.Format(Messages.exception_Invalido, "PercentualSimplesNacional", GetType().Name));

            PercentualSimplesNacional = percentual;
        }
    }
}
