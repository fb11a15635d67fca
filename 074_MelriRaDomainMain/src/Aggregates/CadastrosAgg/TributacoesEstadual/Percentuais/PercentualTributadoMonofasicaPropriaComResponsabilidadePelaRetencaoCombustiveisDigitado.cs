/*
 * Holds the ad rem rates, amounts and quantities for a monophasic fuel tax with retention. When an
 * item is attached, SetarItem stores it and runs the base setup. It then adds the retained ad rem
 * amount to the item's tax.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    public class PercentualTributadoMonofasicaPropriaComResponsabilidadePelaRetencaoCombustiveisDigitado : Percentual, IGrupoIcms15, IPercentualMonofasicoRetido, IPercentualMonofasico, IPercentualDigitado, IPercentual, IGrupoIcmsSn15
    {
        protected IItemDocumentoAuxiliarProduto Item;

        public virtual decimal PercentualAdRem { get; protected set; }

        public virtual decimal PercentualAdRemRetido { get; protected set; }

        public virtual decimal ValorAdRem { get; protected set; }

        public virtual decimal ValorAdRemRetido { get; protected set; }

        public virtual decimal QuantidadeTributada { get; protected set; }

        public virtual decimal QuantidadeTributadaRetida { get; protected set; }

        /// <summary>
        /// The item must also implement IItemProduto, or the cast throws InvalidCastException after
        /// the base setup has already run.
        /// </summary>
        public override void SetarItem(IItemDocumentoAuxiliarProduto item)
        {
            Item = item;

            base.SetarItem(item);

            ((IItemProduto)item).AdicionarImposto(ValorAdRemRetido);
        }
    }
}
