/*
 * Computes ICMS for an item taxed with deferral and a base-calculation percentage. SetarItem
 * stores the item's amount, and every computed property reads it on each access, with nothing
 * cached. ValorBaseCalculo is computed first, and ValorOperacao, ValorFundoCombatePobrezaInterno
 * and ValorDiferido are built from it. Valor is the amount left after deferral. The percentages
 * and types can only be set by this class or derived classes.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesBaseCalculo;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Main.Resources;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Services.MovimentacoesSer;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    public partial class PercentualTributadoComDiferimentoEReducaoBaseCalculo : Percentual, IGrupoIcms51, IPercentualTributado, IPercentualDigitado, IPercentual, IPercentualIcms, IPercentualComDiferimento, IPercentualReducaoBaseCalculo, BaseCalculoDiferimento
    {

        #region Atributos
        /// <summary>
        /// Holds the item's taxable amount copied in SetarItem. This is not the ValorOperacao
        /// property, which is the tax on the base. It stays zero until SetarItem runs.
        /// </summary>
        private decimal _valorOperacao;
        private ModalidadeBaseCalculo _modalidadeBaseCalculo;
        private decimal _PercentualIcms;
        private decimal _PercentualBaseCalculo;
        private decimal _PercentualFundoCombatePobrezaInterno;
        private decimal _PercentualDiferimento;
        private string _CodigoBeneficioFiscal;
        private TipoBaseCalculoDiferimento _TipoBaseCalculoDiferimento;

        #endregion

        #region Propriedades        

        public virtual ModalidadeBaseCalculo ModalidadeBaseCalculo
        {
            get { return _modalidadeBaseCalculo; }
            protected set { _modalidadeBaseCalculo = value; }
        }

        public virtual decimal PercentualIcms
        {
            get { return _PercentualIcms; }
            protected set { _PercentualIcms = value; }
        }

        public virtual decimal PercentualBaseCalculo
        {
            get { return _PercentualBaseCalculo; }
            protected set { _PercentualBaseCalculo = value; }
        }

        public virtual decimal PercentualFundoCombatePobrezaInterno
        {
            get { return _PercentualFundoCombatePobrezaInterno; }
            protected set { _PercentualFundoCombatePobrezaInterno = value; }
        }

        public virtual decimal ValorFundoCombatePobrezaInterno
        {
            // The poverty-fund amount uses the same base as ICMS, so it follows whichever branch
            // ValorBaseCalculo takes.
            get { return CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualFundoCombatePobrezaInterno); }
        }

        public virtual decimal PercentualDiferimento
        {
            get { return _PercentualDiferimento; }
            protected set { _PercentualDiferimento = value; }
        }

        public virtual decimal ValorBaseCalculo
        {
            get
            {
                // With PorcentoBaseCalulo the base is derived from the item amount and
                // PercentualBaseCalculo. Any other type grosses the amount up so that ICMS plus
                // the fund are included in it.
                if (this.TipoBaseCalculoDiferimento == TipoBaseCalculoDiferimento.PorcentoBaseCalulo)
                    return CalculoService.CalcularBaseCalculoImposto(_valorOperacao, this.PercentualBaseCalculo);
                // Example: an amount of 100 with ICMS 18 and fund 0 gives 100 / 0.82, which rounds
                // to 121.95.
                return HelperDecimal.ArredondarParaDuasCasasDecimais(_valorOperacao / (1 - ((this.PercentualIcms + PercentualFundoCombatePobrezaInterno) / 100)));
            }
        }

        public virtual decimal ValorOperacao
        {
            // Despite its name, this is the tax on the base at PercentualIcms, not the item
            // amount.
            get { return CalculoService.CalcularValorImposto(ValorBaseCalculo, this.PercentualIcms); }
        }

        public virtual decimal ValorDiferido
        {
            // The deferred part is taken as a percentage of the operation's tax, not of the base.
            get { return CalculoService.CalcularValorImposto(ValorOperacao, this.PercentualDiferimento); }
        }

        public virtual decimal Valor
        {
            // Example: an operation tax of 20.00 with 5.00 deferred leaves 15.00 due.
            get { return this.ValorOperacao - this.ValorDiferido; }
        }

        public virtual decimal PercentualReducaoBaseCalculo
        {
            // Derived as the complement of the base percentage. For example, a base of 70 gives a
            // reduction of 30.
            get { return 100 - this.PercentualBaseCalculo; }
        }

        public virtual string CodigoBeneficioFiscal
        {
            get { return _CodigoBeneficioFiscal; }
            protected set { _CodigoBeneficioFiscal = value; }
        }

        public override void SetarItem(IItemDocumentoAuxiliarProduto item)
        {
            // The amount is stored before delegating to the base class, so every computed value
            // reflects this item.
            _valorOperacao = item.ValorParaCalculoBaseImposto;
            base.SetarItem(item);
        }


        public virtual TipoBaseCalculoDiferimento TipoBaseCalculoDiferimento
        {
            get { return _TipoBaseCalculoDiferimento; }
            protected set { _TipoBaseCalculoDiferimento = value; }
        }

        #endregion

        #region Construtores
        public PercentualTributadoComDiferimentoEReducaoBaseCalculo()
        {
            // The default modality is applied at construction, so it is in place before any item
            // is set.
            SetarModalidadeBaseCalculoPadrao();
        }
        #endregion
    }
}
