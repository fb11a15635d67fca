/*
 * Holds ICMS figures for items whose tax was already collected by substitution. The retained ST
 * base, ST value, substitute value and effective percentages are stored through the Setar methods.
 * The derived FCP ST, destination ST and effective ICMS amounts are recomputed through
 * CalculoService on every read, from those numbers and the item's gross total.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Services.MovimentacoesSer;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    public class PercentualCobradoAnteriormentePorSubstituicaoTributaria : Percentual, IGrupoIcmsSn500, IGrupoIcms60, IGrupoIcmsST
    {
        /// <summary>
        /// Null until SetarItem runs. Read by BaseCalculoIcmsEfetivo and by the interstate
        /// subclass.
        /// </summary>
        protected IItemDocumentoAuxiliarProduto Item;

        public virtual decimal PercentualFundoCombatePobrezaStInterno { get; protected set; }

        public virtual decimal ValorFundoCombatePobrezaStInterno
        {
            // Recomputed on each read from the retained ST base, so it reflects later calls to
            // SetarBaseCalculoStRetido.
            get { return CalculoService.CalcularValorImposto(BaseCalculoStRetido, PercentualFundoCombatePobrezaStInterno); }
        }

        public virtual decimal BaseCalculoStRetido { get; protected set; }
        public virtual decimal ValorIcmsStRetido { get; protected set; }
        public virtual decimal PercentualSubstituicaoTributaria { get; protected set; }

        public virtual decimal ValorIcmsStDestino
        {
            // Uses the same retained base as the FCP ST value, but with the ST percentage instead.
            get { return CalculoService.CalcularValorImposto(BaseCalculoStRetido, PercentualSubstituicaoTributaria); }
        }

        public virtual decimal PercentualBaseCalculoIcmsEfetivo { get; protected set; }
        /// <summary>
        /// Complement of the effective-base percentage; for example, 80 gives 100 - 80 = 20.
        /// </summary>
        public virtual decimal PercentualReducaoBaseCalculoIcmsEfetivo { get { return 100 - PercentualBaseCalculoIcmsEfetivo; } }

        /// <summary>
        /// Base de Cálculo proporcional ao PercentualBaseCalculoIcmsEfetivo
        /// </summary>
        public virtual decimal BaseCalculoIcmsEfetivo
        {
            get
            {
                // Without an item, the gross total is taken as zero instead of failing.
                var valor = (Item != null) ? Item.TotalBruto : decimal.Zero;
                return CalculoService.CalcularBaseCalculoImposto(valor, PercentualBaseCalculoIcmsEfetivo);
            }
        }

        public virtual decimal PercentualIcmsEfetivo { get; protected set; }

        public virtual decimal ValorIcmsEfetivo
        {
            // Chains off BaseCalculoIcmsEfetivo, so it depends on Item and on both effective
            // percentages.
            get { return CalculoService.CalcularValorImposto(BaseCalculoIcmsEfetivo, PercentualIcmsEfetivo); }
        }

        public virtual decimal ValorIcmsSubstituto { get; protected set; }

        public virtual decimal PercentualSomaSubstituicaoTributariaFcp
        {
            // A plain sum; for example, ST 18 and FCP ST 2 give 20.
            get { return PercentualSubstituicaoTributaria + PercentualFundoCombatePobrezaStInterno; }
        }

        public override void SetarItem(IItemDocumentoAuxiliarProduto item)
        {
            // Kept here before delegating so this class's getters can reach the item;
            // base.SetarItem still runs afterwards.
            Item = item;
            base.SetarItem(item);
        }

        public virtual void SetarBaseCalculoStRetido(decimal baseCalculoSt)
        {
            this.BaseCalculoStRetido = baseCalculoSt;
        }

        public virtual void SetarValorStRetido(decimal valorSt)
        {
            this.ValorIcmsStRetido = valorSt;
        }

        public virtual void SetarValorIcmsSubstituto(decimal valorIcmsSubstituto)
        {
            this.ValorIcmsSubstituto = valorIcmsSubstituto;
        }

        public virtual IItemDocumentoAuxiliarProduto ObterItem()
        {
            return Item;
        }

        public virtual void SetarPercentualBaseCalculoIcmsEfetivo(decimal percentualBaseCalculoIcmsEfetivo)
        {
            PercentualBaseCalculoIcmsEfetivo = percentualBaseCalculoIcmsEfetivo;
        }

        public virtual void SetarPercentualIcmsEfetivo(decimal percentualIcmsEfetivo)
        {
            PercentualIcmsEfetivo = percentualIcmsEfetivo;
        }
    }
}
