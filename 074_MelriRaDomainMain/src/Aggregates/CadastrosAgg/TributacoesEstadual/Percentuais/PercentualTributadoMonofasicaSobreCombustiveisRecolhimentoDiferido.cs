/*
 * Computes monophasic fuel ICMS with deferred collection from the item passed to SetarItem. The
 * taxable quantity is the item quantity times the product's unit factor. ValorIcmsMonoOp is that
 * quantity times PercentualAdRem. ValorIcmsMonoDif takes PercentualDiferimento percent of that
 * amount, and ValorAdRem is what remains. For example, quantity 10 with factor 2 gives 20; a rate
 * of 1.5 gives 30; a 40 percent deferral gives 12, leaving 18.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    public class PercentualTributadoMonofasicaSobreCombustiveisRecolhimentoDiferido : Percentual, IGrupoIcms53, IPercentualMonofasicoDiferido
    {
        /// <summary>
        /// The calculations read this field, so every computed value stays zero until SetarItem has
        /// been called.
        /// </summary>
        protected IItemDocumentoAuxiliarProduto Item;

        /// <summary>
        /// Keeps the item locally before passing it to the base, so the base's own handling of the
        /// item still runs.
        /// </summary>
        public override void SetarItem(IItemDocumentoAuxiliarProduto item)
        {
            Item = item;
            base.SetarItem(item);
        }

        public PercentualTributadoMonofasicaSobreCombustiveisRecolhimentoDiferido()
        {
            PercentualDiferimento = decimal.Zero;

            PercentualAdRem = decimal.Zero;
        }

        public virtual decimal PercentualAdRem
        {
            get;
            protected set;
        }

        public virtual decimal ValorIcmsMonoOp
        {
            get
            {
                // This is recomputed on every read, so it always reflects the current item and
                // rate.
                return (RetornarQuantitadeTributavel() * PercentualAdRem);
            }
        }

        public virtual decimal PercentualDiferimento
        {
            get;
            protected set;
        }

        public virtual decimal ValorIcmsMonoDif
        {
            get
            {
                // PercentualDiferimento is a percentage, so it is divided by 100.
                return ((ValorIcmsMonoOp * (PercentualDiferimento / 100)));
            }
        }

        public virtual decimal QuantidadeTributada
        {
            get
            {
                return RetornarQuantitadeTributavel();
            }
        }

        public virtual decimal ValorAdRem
        {
            get
            {
                return (ValorIcmsMonoOp) - (ValorIcmsMonoDif)    ;
            }    
        }



        /// <summary>
        /// Returns zero when no item is set.
        /// </summary>
        public virtual decimal RetornarQuantitadeTributavel()
        {
            decimal QuantidadeTributada = decimal.Zero;

            if (Item == null)
            {
                return QuantidadeTributada;
            }
            var fator = Item.ProdutoServico?.FatorUnidadeMedidaTributavel;
            var temp = Item == null ? decimal.Zero : Item.Quantidade;
            var Total = fator == null ? decimal.Zero : fator.GetValueOrDefault();

            // A null, zero or negative factor falls back to the raw item quantity.
            if (Total > decimal.Zero)
            {
                return (temp * Total);
            }
            else
            {
                return temp;
            }
        }
    }
}
