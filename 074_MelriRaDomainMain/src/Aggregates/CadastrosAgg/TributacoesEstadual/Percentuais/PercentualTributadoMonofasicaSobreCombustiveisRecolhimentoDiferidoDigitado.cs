/*
 * Holds typed values for deferred monophasic fuel ICMS, rather than deriving them from an item
 * quantity. All six amounts start at zero and have protected setters, so only subclasses can fill
 * them.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    public class PercentualTributadoMonofasicaSobreCombustiveisRecolhimentoDiferidoDigitado : Percentual, IGrupoIcms53, IPercentualMonofasicoDiferido
    {
        /// <summary>
        /// The item is stored and forwarded to the base. None of the properties below are computed
        /// from it.
        /// </summary>
        protected IItemDocumentoAuxiliarProduto Item;

        public override void SetarItem(IItemDocumentoAuxiliarProduto item)
        {
            Item = item;
            base.SetarItem(item);
        }

        public virtual decimal PercentualAdRem
        {
            get;
            protected set;
        }

        public virtual decimal ValorAdRem
        {
            get;
            protected set;
        }

        public virtual decimal PercentualDiferimento
        {
            get;
            protected set;
        }

        /// <summary>
        /// This value is stored independently of ValorIcmsMonoOp and PercentualDiferimento. Whoever
        /// sets these values must keep them consistent with each other.
        /// </summary>
        public virtual decimal ValorIcmsMonoDif
        {
            get;
            protected set;
        }

        public virtual decimal ValorIcmsMonoOp
        {
            get;
            protected set;
        }

        public virtual decimal QuantidadeTributada
        {
            get;
            protected set;
        }

        /// <summary>
        /// Sets all six values to zero, so an instance that no subclass fills reports zero for each
        /// one.
        /// </summary>
        public PercentualTributadoMonofasicaSobreCombustiveisRecolhimentoDiferidoDigitado()
        {
            PercentualAdRem = decimal.Zero;
            ValorAdRem = decimal.Zero;
            QuantidadeTributada = decimal.Zero;
            ValorIcmsMonoOp = decimal.Zero;
            ValorIcmsMonoDif = decimal.Zero;
            PercentualDiferimento = decimal.Zero;
        }
    }
}
