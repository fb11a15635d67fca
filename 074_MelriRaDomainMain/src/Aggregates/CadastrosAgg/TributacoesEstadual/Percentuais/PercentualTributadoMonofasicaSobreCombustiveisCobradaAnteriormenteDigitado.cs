/*
 * Counterpart of PercentualTributadoMonofasicaSobreCombustiveisCobradaAnteriormente in which the
 * rate, the value and the taxed quantity are all stored fields instead of being derived from the
 * item and CalculoService. Each setter is protected, so subclasses fill the values, and each reads
 * as zero otherwise. None of the values changes when the item or its unit factor changes.
 * SetarItem records the item and then forwards it to the base class.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;

    public class PercentualTributadoMonofasicaSobreCombustiveisCobradaAnteriormenteDigitado : Percentual, IGrupoIcms61, IPercentualMonofasicoRetidoAnteriormente, IPercentualDigitado, IPercentual
    {
        /// <summary>
        /// Assigned by SetarItem. The stored values below are read without consulting it.
        /// </summary>
        protected IItemDocumentoAuxiliarProduto Item;

        private decimal percentualAdRemRetidoAnteriormente;

        private decimal valorAdRemRetidoAnteriormente;

        /// <summary>
        /// Backs QuantidadeTributadaRetidaAnteriormente. Unlike in the class that computes its
        /// quantity, no unit factor is applied here.
        /// </summary>
        private decimal quantidadeMonofasicaRetidaAnteriormente;

        public virtual decimal PercentualAdRemRetidoAnteriormente
        {
            get
            {
                return this.percentualAdRemRetidoAnteriormente;
            }

            protected set
            {
                this.percentualAdRemRetidoAnteriormente = value;
            }
        }

        public virtual decimal ValorAdRemRetidoAnteriormente
        {
            get
            {
                return this.valorAdRemRetidoAnteriormente;
            }

            protected set
            {
                this.valorAdRemRetidoAnteriormente = value;
            }
        }

        public virtual decimal QuantidadeTributadaRetidaAnteriormente
        {
            get
            {
                return this.quantidadeMonofasicaRetidaAnteriormente;
            }

            protected set
            {
                this.quantidadeMonofasicaRetidaAnteriormente = value;
            }
        }

        public override void SetarItem(IItemDocumentoAuxiliarProduto item)
        {
            // Kept alongside the base call so that subclasses have the item available.
            this.Item = item;
            base.SetarItem(item);
        }

        public PercentualTributadoMonofasicaSobreCombustiveisCobradaAnteriormenteDigitado()
        {
        }
    }
}
