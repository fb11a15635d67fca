/*
 * Computes the IBS, municipal IBS and CBS amounts for an item taxed in full, with no rate
 * reduction. SetarItem stores the item, and every amount is recomputed on each read from that
 * item. The base comes from the item's value at a 100 percent base. Each rate is cut only by the
 * government-purchase reduction and then applied to the base through CalculoService.
 * Presumed-credit amounts follow only when their percentage is positive and the tax classification
 * marks presumed-credit percentages as visible.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.SituacoesTributariasIbsCbs;
using System;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais
{
    public class PercentualTributadoIntegralmente : PercentualReformaTributaria, IGrupoIbsCbs000
    {
        #region Propriedades

        /// <summary>
        /// Stays null until SetarItem runs. Until then the base and every tax amount are computed
        /// from zero.
        /// </summary>
        protected IItemDocumentoAuxiliar Item;

        public virtual decimal AliquotaIbs { get; protected set; }
        public virtual decimal AliquotaCbs { get; protected set; }
        public virtual decimal PercentualIcmsProgressivo { get; protected set; }
        public virtual decimal PercentualCreditoPresumidoIbs { get; protected set; }
        public virtual decimal PercentualCreditoPresumidoCbs { get; protected set; }
        public virtual decimal AliquotaIbsMunicipio { get; protected set; }

        public virtual CodigoCreditoPresumidoIbsCbs CodigoCreditoPresumidoIbsCbs { get; protected set; }

        /// <summary>
        /// The reduction percentages stay zero for full taxation, so the rates are never lowered
        /// through these members.
        /// </summary>
        public virtual decimal PercentualReducaoAliquotaIbs => 0;
        public virtual decimal PercentualReducaoAliquotaCbs => 0;
        public virtual decimal PercentualReducaoAliquotaIbsMunicipio => 0;

        /// <summary>
        /// This is nonzero only for an outgoing-document item flagged as a sale to a government
        /// body. In that case the item's own reduction percentage is used.
        /// </summary>
        public virtual decimal PercentualReducaoCompraGovernamental => Item is IItemDocumentoFiscalSaida docSaida && docSaida.VendaOrgaoGovernamental ? docSaida.PercentualReducaoAliquota : 0;

        /// <summary>
        /// For example, a rate of 10 with a government reduction of 40 gives 10 × (1 − 0.4) = 6.
        /// </summary>
        public virtual decimal PercentualEfetivoIbs => AliquotaIbs * (1 - (PercentualReducaoCompraGovernamental / 100));
        public virtual decimal PercentualEfetivoIbsMunicipio => AliquotaIbsMunicipio * (1 - (PercentualReducaoCompraGovernamental / 100));
        public virtual decimal PercentualEfetivoCbs => AliquotaCbs * (1 - (PercentualReducaoCompraGovernamental / 100));

        /// <summary>
        /// A missing item, or a missing value on it, falls back to 0.
        /// </summary>
        public virtual decimal ValorBaseCalculo => CalculoService.CalcularBaseCalculoImposto((Item?.ValorParaCalculoBaseImpostoReformaTributaria ?? 0), PercentualBaseCalculo);

        public virtual decimal ValorIbs => CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualEfetivoIbs);
        public virtual decimal ValorIbsMunicipio => CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualEfetivoIbsMunicipio);
        public virtual decimal ValorCbs => CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualEfetivoCbs);

        public virtual decimal ValorCreditoPresumidoIbs
        {
            get
            {
                // Null situation or classification codes are looked up as 0. A new repository is
                // created on every read.
                if (PercentualCreditoPresumidoIbs > 0 &&
                    new ClassificacaoTributariaIbsCbsValueObjectRepository().ObterClassificacao(SituacaoTributaria?.Codigo ?? 0, ClassificacaoTributariaIbsCbs?.Codigo ?? 0).ObterPercentuaisCreditoPresumidoVisivel)
                {
                    // For example, IBS 60 plus municipal IBS 40 with a presumed-credit percentage
                    // of 20 gives 100 × 0.8 = 80.00, rounded to cents with midpoint values away
                    // from zero.
                    return Math.Round((ValorIbs + ValorIbsMunicipio) * (1 - (PercentualCreditoPresumidoIbs / 100)), 2, MidpointRounding.AwayFromZero);
                }

                return 0;
            }
        }

        public virtual decimal ValorCreditoPresumidoCbs
        {
            get
            {
                if (PercentualCreditoPresumidoCbs > 0 &&
                    new ClassificacaoTributariaIbsCbsValueObjectRepository().ObterClassificacao(SituacaoTributaria?.Codigo ?? 0, ClassificacaoTributariaIbsCbs?.Codigo ?? 0).ObterPercentuaisCreditoPresumidoVisivel)
                {
                    // Applies the same visibility check and rounding as the IBS credit, but to CBS
                    // alone.
                    return Math.Round(ValorCbs * (1 - (PercentualCreditoPresumidoCbs / 100)), 2, MidpointRounding.AwayFromZero);
                }

                return 0;
            }
        }

        public virtual decimal PercentualBaseCalculo => 100;

        #endregion Propriedades

        #region Métodos

        public override string ToString() => $"{base.ToString()}";

        public override void SetarItem(IItemDocumentoAuxiliar item)
        {
            // The base class runs first, and then the item is kept here for the computed
            // properties.
            base.SetarItem(item);

            Item = item;
        }

        public PercentualTributadoIntegralmente() : base()
        {
        }

        #endregion Métodos
    }
}
