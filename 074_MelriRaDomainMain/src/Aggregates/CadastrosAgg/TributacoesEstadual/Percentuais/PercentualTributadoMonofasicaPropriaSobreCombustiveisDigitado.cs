/*
 * Holds an ad rem rate, an ad rem value and a taxed quantity as plain stored values rather than
 * computing them from the item. The setters are protected, so only subclasses can fill them; until
 * a subclass does, each reads as zero. SetarItem keeps the item reference for this class and its
 * subclasses before handing the item to the base class.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
    using MelriRa.Domain.Main.Services.MovimentacoesSer;

    public class PercentualTributadoMonofasicaPropriaSobreCombustiveisDigitado : Percentual, IGrupoIcms02, IPercentualMonofasico, IPercentualDigitado, IPercentual
    {
        /// <summary>
        /// Assigned only through SetarItem and is null until then. It is protected so derived
        /// classes can reach the item directly.
        /// </summary>
        protected IItemDocumentoAuxiliarProduto Item;

        private decimal percentualAdRem;

        private decimal valorAdRem;

        /// <summary>
        /// Backs QuantidadeTributada even though the names differ.
        /// </summary>
        private decimal quantidadeMonofasica;

        public virtual decimal PercentualAdRem
        {
            get
            {
                return this.percentualAdRem;
            }

            protected set
            {
                this.percentualAdRem = value;
            }
        }

        public virtual decimal ValorAdRem
        {
            get
            {
                return this.valorAdRem;
            }

            protected set
            {
                this.valorAdRem = value;
            }
        }

        public virtual decimal QuantidadeTributada
        {
            get
            {
                return this.quantidadeMonofasica;
            }

            protected set
            {
                this.quantidadeMonofasica = value;
            }
        }

        public override void SetarItem(IItemDocumentoAuxiliarProduto item)
        {
            // Keeps a typed reference to the item here as well as passing it on, so this level of
            // the hierarchy does not depend on how the base class stores it.
            this.Item = item;
            base.SetarItem(item);
        }

        public PercentualTributadoMonofasicaPropriaSobreCombustiveisDigitado()
        {
        }
    }
}
