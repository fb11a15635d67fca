/*
 * Computes tax-substitution (ST) values for one document item: the ST base, an unreduced integral
 * base, the ST amount, and the FCP-ST base and amount. Inputs are the ST base modality, the base
 * percentage, MVA, the internal rate and the own ICMS rate. Every value is recomputed from the
 * fields and the attached item on each read, and the arithmetic goes through CalculoService.
 * SetarItem stores the item and then reports ValorSt plus the FCP-ST amount to it.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    using Infrastructure.Crosscutting.Enum;
    using Infrastructure.Crosscutting.Helper;
    using Infrastructure.Crosscutting.Model;
    using Infrastructure.Crosscutting.Model.ModalidadesBaseCalculoST;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
    using MelriRa.Domain.Main.Services.MovimentacoesSer;

    public class PercentualSubstituicaoTributaria : Percentual, Interfaces.IGrupoIcms30, Interfaces.IPercentualInterno, Interfaces.IPercentualSubstituicaoTributaria, Interfaces.IPercentualDigitado, Interfaces.IPercentual, Interfaces.IPercentualIcms, Interfaces.IGrupoIcmsSn202IcmsSn203, Interfaces.BaseCalculoFcpSt
    {
        public virtual ModalidadeBaseCalculoST ModalidadeBaseCalculoSt { get; protected set; }
        public virtual TipoBaseCalculoFcpSt TipoBaseCalculoFcpSt { get; protected set; }
        /// <summary>
        /// Set only by SetarItem. Each read below checks it for null and uses zero in its place.
        /// </summary>
        protected IItemDocumentoAuxiliarProduto Item;

        public virtual decimal ValorBaseCalculoFundoCombatePobrezaStInterno
        {
            get
            {
                // Both guards run before the type check, so a non-positive ST base or FCP rate
                // gives zero whatever TipoBaseCalculoFcpSt holds.
                if(this.ValorBaseCalculoSt <= decimal.Zero) return decimal.Zero;

                if(this.PercentualFundoCombatePobrezaStInterno <= decimal.Zero) return decimal.Zero;

                if(TipoBaseCalculoFcpSt == TipoBaseCalculoFcpSt.BaseCalculoST)
                    return ValorBaseCalculoSt;

                if(TipoBaseCalculoFcpSt == TipoBaseCalculoFcpSt.BaseCalculoICMS)
                    return ValorBaseCalculoStIntegral;

                // Any type other than the two above takes the ST base minus the item's plain
                // calculation value; with no item this is the whole ST base.
                decimal valorItem = Item != null ? Item.ValorParaCalculoBaseImposto : decimal.Zero;
                return this.ValorBaseCalculoSt - valorItem;
            }
        }

        public virtual decimal ValorFundoCombatePobrezaStInterno { get { return CalculoService.CalcularValorImposto(this.ValorBaseCalculoFundoCombatePobrezaStInterno, this.PercentualFundoCombatePobrezaStInterno); } }

        public virtual decimal PercentualFundoCombatePobrezaStInterno { get; protected set; }

        public virtual decimal PercentualBaseCalculoSt { get; protected set; }

        public virtual decimal PercentualMva { get; protected set; }

        /// <summary>
        /// Only modality code 4 lets the MVA through; any other code gives zero.
        /// </summary>
        public virtual decimal PercentualMvaValido { get { return (this.ModalidadeBaseCalculoSt.Codigo == 4) ? this.PercentualMva : 0; } }

        public virtual decimal PercentualInterno { get; protected set; }

        public virtual decimal PercentualIcms { get; protected set; }

        public virtual decimal ValorBaseCalculoSt
        {
            get
            {
                // Under MVA, a base percentage of 100 or more uses the ST-specific item value with
                // base percentage plus MVA as one rate. Below 100, the plain item value is raised
                // by MVA and then cut by the complement: a base percentage of 60 cuts 40 percent
                // of item value plus MVA.
                if(HelperObject.Is<MargemValorAgregado>(this.ModalidadeBaseCalculoSt))
                {
                    if(this.PercentualBaseCalculoSt >= 100)
                    {
                        decimal valorItemSt = this.Item != null ? this.Item.ValorParaCalculoBaseImpostoSt : 0;
                        return CalculoService.CalcularBaseCalculoImposto(valorItemSt, this.PercentualBaseCalculoSt + this.PercentualMva);
                    }

                    decimal percentualReducao = 100 - this.PercentualBaseCalculoSt;

                    decimal valorItem = this.Item != null ? this.Item.ValorParaCalculoBaseImposto : 0;
                    decimal valorMva = CalculoService.CalcularValorImposto(valorItem, this.PercentualMva);

                    decimal valorTotal = (this.Item != null ? this.Item.ValorParaCalculoBaseImposto : 0) + valorMva;
                    decimal valorReducao = CalculoService.CalcularValorImposto(valorTotal, percentualReducao);

                    return valorTotal - valorReducao;
                }

                if(HelperObject.Is<ValorOperacao>(this.ModalidadeBaseCalculoSt))
                {
                    return this.Item != null ? this.Item.ValorParaCalculoBaseImpostoSt : 0;
                }

                // Modalities other than MVA and operation value pass the item quantity and
                // PercentualMva to the per-unit calculation.
                decimal quantidadeItem = this.Item != null ? this.Item.Quantidade : 0;
                return CalculoService.CalcularValorImpostoUnidade(quantidadeItem, this.PercentualMva);
            }
        }

        public virtual decimal ValorBaseCalculoStIntegral
        {
            get
            {
                // Unlike ValorBaseCalculoSt, this ignores PercentualBaseCalculoSt and always uses
                // 100 plus MVA. This is the base the FCP-ST amount uses for the ICMS base type.
                if(HelperObject.Is<MargemValorAgregado>(this.ModalidadeBaseCalculoSt))
                {
                    decimal valorItemSt = this.Item != null ? this.Item.ValorParaCalculoBaseImpostoSt : 0;
                    return CalculoService.CalcularBaseCalculoImposto(valorItemSt, 100 + this.PercentualMva);
                }

                if(HelperObject.Is<ValorOperacao>(this.ModalidadeBaseCalculoSt))
                {
                    return this.Item != null ? this.Item.ValorParaCalculoBaseImpostoSt : 0;
                }

                decimal quantidadeItem = this.Item != null ? this.Item.Quantidade : 0;
                return CalculoService.CalcularValorImpostoUnidade(quantidadeItem, this.PercentualMva);
            }
        }

        public virtual decimal ValorSt
        {
            get
            {
                // The ST amount is the internal rate on the ST base, less the own ICMS on the
                // plain item value.
                decimal valorPercentualInterno = CalculoService.CalcularValorImposto(this.ValorBaseCalculoSt, this.PercentualInterno);

                decimal valorItem = this.Item != null ? this.Item.ValorParaCalculoBaseImposto : 0;
                decimal valorIcms = CalculoService.CalcularValorImposto(valorItem, this.PercentualIcms);

                // The own ICMS is cut by the same complement as the MVA base, so both sides of the
                // subtraction carry the same reduction.
                if(HelperObject.Is<MargemValorAgregado>(this.ModalidadeBaseCalculoSt) && this.PercentualBaseCalculoSt < 100)
                {
                    decimal percentualReducao = 100 - this.PercentualBaseCalculoSt;
                    valorIcms = valorIcms - CalculoService.CalcularValorImposto(valorIcms, percentualReducao);
                }

                decimal valorSt = valorPercentualInterno - valorIcms;

                // When own ICMS exceeds the internal tax, the negative difference is reported as
                // zero.
                return valorSt >= decimal.Zero ? valorSt : decimal.Zero;
            }
        }

        #region Métodos Construtores

        public PercentualSubstituicaoTributaria() : base()
        {
        }
        
        public override void SetarItem(IItemDocumentoAuxiliarProduto item)
        {
            // Item must be stored before the sum below, because ValorSt and
            // ValorFundoCombatePobrezaStInterno read it.
            this.Item = item;
            base.SetarItem(item);
            item.AdicionarImposto(this.ValorSt + this.ValorFundoCombatePobrezaStInterno);
        }

        #endregion
    }
}
