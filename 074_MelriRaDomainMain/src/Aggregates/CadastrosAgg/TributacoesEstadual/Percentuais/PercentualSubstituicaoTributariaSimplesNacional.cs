/*
 * Computes substitution-tax amounts for one document item from the item's values and the rates
 * stored here. The ST base depends on the base-calculation modality: margin-based, operation
 * value, or a per-unit value from quantity. ValorSt is internal-rate tax on that base minus
 * own-rate tax on the item's base. A separate FCP ST amount is taken on a base chosen by
 * TipoBaseCalculoFcpSt. Every computed property reads Item, so SetarItem must run before the
 * values mean anything; it then adds ValorSt plus the FCP amount to the item.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Resources;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesBaseCalculoST;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson.Serialization.Attributes;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    public class PercentualSubstituicaoTributariaSimplesNacional : Percentual, IGrupoIcmsSn201, IPercentualInterno, IPercentualSubstituicaoTributaria, IPercentualDigitado, IPercentual, IPercentualIcms, IPercentualSimplesNacional, BaseCalculoFcpSt
    {
        /// <summary>
        /// Null until SetarItem; each getter falls back to 0 through ?? so nothing throws before an
        /// item is set.
        /// </summary>
        protected Aggregates.MovimentacoesAgg.Itens.IItemDocumentoAuxiliarProduto Item;

        public virtual ModalidadeBaseCalculoST ModalidadeBaseCalculoSt { get; protected set; }

        public virtual TipoBaseCalculoFcpSt TipoBaseCalculoFcpSt { get; protected set; }

        /// <summary>
        /// Zero whenever the ST base or the FCP rate is not positive. The default branch keeps only
        /// what the ST base adds over the item's own base, e.g. ST base 150 and item base 100 give
        /// 50.
        /// </summary>
        public virtual decimal ValorBaseCalculoFundoCombatePobrezaStInterno
        {
            get
            {
                if (ValorBaseCalculoSt <= 0) return 0;

                if (PercentualFundoCombatePobrezaStInterno <= 0) return 0;

                switch (TipoBaseCalculoFcpSt)
                {
                    case TipoBaseCalculoFcpSt.ValorOperacao:
                        return ValorBaseCalculoSt;
                    case TipoBaseCalculoFcpSt.ValorStIntegral:
                        return ValorBaseCalculoStIntegral;
                    default:
                        return ValorBaseCalculoSt - (Item?.ValorParaCalculoBaseImposto ?? 0);
                }
            }
        }

        public virtual decimal PercentualFundoCombatePobrezaStInterno { get; protected set; }

        public virtual decimal ValorFundoCombatePobrezaStInterno
        {
            get { return CalculoService.CalcularValorImposto(ValorBaseCalculoFundoCombatePobrezaStInterno, PercentualFundoCombatePobrezaStInterno); }
        }

        public virtual decimal PercentualBaseCalculoSt { get; protected set; }

        public virtual decimal PercentualBaseCalculo { get; protected set; }

        public virtual void PreencherPercentualBaseCalculo(decimal percentualBaseCalculo)
        {
            PercentualBaseCalculo = percentualBaseCalculo;
        }

        public virtual decimal PercentualMva { get; protected set; }

        public virtual decimal PercentualMvaValido
        {
            // Only a modality whose Codigo is 4 exposes the MVA rate; any other modality yields 0.
            get { return ModalidadeBaseCalculoSt.Codigo == 4 ? PercentualMva : 0; }
        }

        public virtual decimal PercentualInterno { get; protected set; }
        public virtual decimal PercentualSimplesNacional { get; protected set; }
        public virtual decimal PercentualIcms { get; protected set; }

        /// <summary>
        /// Taken on the item's own base, not the ST base, and not included in what SetarItem adds
        /// to the item.
        /// </summary>
        public virtual decimal ValorCreditoSimplesNacional => CalculoService.CalcularValorImposto(Item?.ValorParaCalculoBaseImposto ?? 0, PercentualSimplesNacional);

        public virtual decimal ValorSt
        {
            get
            {
                // Reduced path, used only for the margin modality with PercentualBaseCalculoSt
                // under 100. The own tax is lowered by a share set from PercentualBaseCalculo
                // before it is subtracted: own tax 18 with a reduction of 3.6 subtracts 14.4.
                if (HelperObject.Is<MargemValorAgregado>(ModalidadeBaseCalculoSt) && PercentualBaseCalculoSt < 100)
                {
                    var percentualReducao = 100 - PercentualBaseCalculo;

                    var valorIcmsInterno = CalculoService.CalcularValorImposto(ValorBaseCalculoSt, PercentualInterno);
                    var valorIcmsProprio = CalculoService.CalcularValorImposto(Item?.ValorParaCalculoBaseImposto ?? 0, PercentualIcms);
                    var valorReducao = CalculoService.CalcularValorImposto(valorIcmsProprio, percentualReducao);

                    var valorSt = valorIcmsInterno - (valorIcmsProprio - valorReducao);
                    // A negative result is clamped to 0 so the item never gets a negative tax
                    // added.
                    return valorSt >= 0 ? valorSt : 0;
                }

                // Unreduced path: internal tax on the ST base minus own tax on the item's base,
                // clamped the same way.
                var valor = CalculoService.CalcularValorImposto(ValorBaseCalculoSt, PercentualInterno) - CalculoService.CalcularValorImposto(Item?.ValorParaCalculoBaseImposto ?? 0, PercentualIcms);
                return valor >= 0 ? valor : 0;
            }
        }

        public virtual decimal ValorBaseCalculoSt
        {
            get
            {
                if (HelperObject.Is<MargemValorAgregado>(ModalidadeBaseCalculoSt))
                {
                    // At 100 or more the percentages are summed, e.g. 100 + MVA 40 gives 140, and
                    // applied to the item's ST-specific base.
                    if (PercentualBaseCalculoSt >= 100)
                        return CalculoService.CalcularBaseCalculoImposto(Item?.ValorParaCalculoBaseImpostoSt ?? 0, PercentualBaseCalculoSt + PercentualMva);

                    // Below 100, MVA is added to the item's own base and the complement is then
                    // removed: with 80, a 20 share of the MVA-inclusive value comes off.
                    var percentualReducao = 100 - PercentualBaseCalculoSt;
                    var valorMva = CalculoService.CalcularValorImposto(Item?.ValorParaCalculoBaseImposto ?? 0, PercentualMva);
                    var valorComMva = (Item?.ValorParaCalculoBaseImposto ?? 0) + valorMva;

                    return valorComMva - CalculoService.CalcularValorImposto(valorComMva, percentualReducao);
                }

                if (HelperObject.Is<ValorOperacao>(ModalidadeBaseCalculoSt))
                    return Item?.ValorParaCalculoBaseImpostoSt ?? 0;

                // Any other modality derives the base from quantity and PercentualMva as a
                // per-unit value.
                return CalculoService.CalcularValorImpostoUnidade(Item?.Quantidade ?? 0, PercentualMva);
            }
        }

        /// <summary>
        /// Same as ValorBaseCalculoSt but ignores any base reduction; for margin it always uses 100
        /// + MVA.
        /// </summary>
        public virtual decimal ValorBaseCalculoStIntegral
        {
            get
            {
                if (HelperObject.Is<MargemValorAgregado>(ModalidadeBaseCalculoSt))
                    return CalculoService.CalcularBaseCalculoImposto(Item?.ValorParaCalculoBaseImpostoSt ?? 0, 100 + PercentualMva);

                if (HelperObject.Is<ValorOperacao>(ModalidadeBaseCalculoSt))
                    return Item?.ValorParaCalculoBaseImpostoSt ?? 0;

                return CalculoService.CalcularValorImpostoUnidade(Item?.Quantidade ?? 0, PercentualMva);
            }
        }

        /// <summary>
        /// Item is assigned first because ValorSt and the FCP value read it; reading them earlier
        /// would add amounts computed on zero.
        /// </summary>
        public override void SetarItem(Aggregates.MovimentacoesAgg.Itens.IItemDocumentoAuxiliarProduto item)
        {
            Item = item;
            base.SetarItem(item);
            item.AdicionarImposto(ValorSt + ValorFundoCombatePobrezaStInterno);
        }

        public virtual void AplicarPercentualSimplesNacional(decimal percentual)
        {
            // Zero or negative rates are rejected; the message names the property and the runtime
            // type.
            AssertionConcern.AssertArgumentFalse(percentual <= 0, string.Format(Messages.exception_Invalido, nameof(PercentualSimplesNacional), GetType().Name));
            PercentualSimplesNacional = percentual;
        }

        public PercentualSubstituicaoTributariaSimplesNacional()
        {
        }
    }
}
