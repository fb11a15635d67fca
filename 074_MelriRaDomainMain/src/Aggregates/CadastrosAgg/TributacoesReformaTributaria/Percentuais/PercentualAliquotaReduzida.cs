/*
 * Computes reduced-rate IBS and CBS amounts for a document item. The stored rates are cut by their
 * own reduction percentages and then by a government-purchase reduction read from the item, and
 * the resulting effective percentages are applied to a base taken from the item's value.
 * Regular-rate amounts come from an attached PercentualRegular, and presumed credit values depend
 * on a classification lookup. Every computed value depends on the item passed to SetarItem.
 */
using System;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais
{
    public class PercentualAliquotaReduzida
        : PercentualReformaTributaria,
          IGrupoIbsCbs200
    {
        /// <summary>
        /// Read by the computed properties below and set only in SetarItem.
        /// </summary>
        protected IItemDocumentoAuxiliar Item;

        public virtual decimal AliquotaIbs { get; protected set; }
        public virtual decimal AliquotaCbs { get; protected set; }
        public virtual decimal PercentualIcmsProgressivo { get; protected set; }
        public virtual decimal PercentualReducaoAliquotaIbs { get; protected set; }
        public virtual decimal PercentualReducaoAliquotaCbs { get; protected set; }
        public virtual decimal AliquotaIbsMunicipio { get; protected set; }
        public virtual decimal PercentualReducaoAliquotaIbsMunicipio { get; protected set; }

        /// <summary>
        /// Nonzero only when the item converts to an output fiscal item flagged as a sale to a
        /// government body. In that case the item's reduction percentage is returned, or 0 when it
        /// is null.
        /// </summary>
        public virtual decimal PercentualReducaoCompraGovernamental
        {
            get
            {
                if (Item.To<IItemDocumentoFiscalSaida>()?.VendaOrgaoGovernamental == true)
                    return Item.To<IItemDocumentoFiscalSaida>()?.PercentualReducaoAliquota ?? 0;

                return 0;
            }
        }

        /// <summary>
        /// The two reductions multiply rather than add. Example: AliquotaIbs 10, own reduction 60
        /// and government reduction 0 give 10 × 0.4 × 1 = 4.
        /// </summary>
        public virtual decimal PercentualEfetivoIbs =>
            (AliquotaIbs * (1m - (PercentualReducaoAliquotaIbs / 100m))) *
            (1m - (PercentualReducaoCompraGovernamental / 100m));

        public virtual decimal PercentualEfetivoIbsMunicipio =>
            (AliquotaIbsMunicipio * (1m - (PercentualReducaoAliquotaIbsMunicipio / 100m))) *
            (1m - (PercentualReducaoCompraGovernamental / 100m));

        /// <summary>
        /// Uses the same two-step reduction as the state IBS, applied to the CBS rate.
        /// </summary>
        public virtual decimal PercentualEfetivoCbs =>
            (AliquotaCbs * (1m - (PercentualReducaoAliquotaCbs / 100m))) *
            (1m - (PercentualReducaoCompraGovernamental / 100m));

        public virtual CodigoCreditoPresumidoIbsCbs CodigoCreditoPresumidoIbsCbs { get; protected set; }
        public virtual decimal PercentualCreditoPresumidoIbs { get; protected set; }
        public virtual decimal PercentualCreditoPresumidoCbs { get; protected set; }
        public virtual PercentualRegular PercentualRegular { get; protected set; }

        /// <summary>
        /// Passes the item's value and PercentualBaseCalculo to CalculoService. A missing item
        /// gives a base value of 0.
        /// </summary>
        public virtual decimal ValorBaseCalculo
        {
            get
            {
                var valorBaseCalculoRegular = Item?.ValorParaCalculoBaseImpostoReformaTributaria ?? 0;
                
                return CalculoService.CalcularBaseCalculoImposto(valorBaseCalculoRegular, PercentualBaseCalculo);
            }
        }

        public virtual decimal ValorIbs => CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualEfetivoIbs);

        /// <summary>
        /// The regular amounts use the same base with the full rates from PercentualRegular, or 0
        /// when none is attached.
        /// </summary>
        public virtual decimal ValorIbsRegular => CalculoService.CalcularValorImposto(ValorBaseCalculo,
            PercentualRegular?.AliquotaIbsUf ?? 0);

        public virtual decimal ValorIbsRegularMunicipio => CalculoService.CalcularValorImposto(ValorBaseCalculo,
            PercentualRegular?.AliquotaIbsMunicipio ?? 0);

        public virtual decimal ValorCbsRegular => CalculoService.CalcularValorImposto(ValorBaseCalculo,
            PercentualRegular?.AliquotaCbs ?? 0);

        public virtual decimal ValorCbs =>
            CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualEfetivoCbs);

        public virtual decimal ValorIbsMunicipio => CalculoService.CalcularValorImposto(ValorBaseCalculo,
            PercentualEfetivoIbsMunicipio);

        /// <summary>
        /// Nonzero only when the classification found for the situation and classification codes
        /// has ObterPercentuaisCreditoPresumidoVisivel true and the IBS credit percentage is
        /// positive. Each code falls back to 0 when null. State and municipal IBS are combined.
        /// Example: ValorIbs 30 plus ValorIbsMunicipio 10 with a credit of 20 gives 40 × 0.8 =
        /// 32.00.
        /// </summary>
        public virtual decimal ValorCreditoPresumidoIbs
        {
            get
            {
                var creditoPresumidoVisivel =
                    new ClassificacaoTributariaIbsCbsValueObjectRepository().ObterClassificacao(SituacaoTributaria?.Codigo ?? 0,
                        ClassificacaoTributariaIbsCbs?.Codigo ?? 0);

                if ((creditoPresumidoVisivel != null) && creditoPresumidoVisivel.ObterPercentuaisCreditoPresumidoVisivel == true
                    && PercentualCreditoPresumidoIbs > 0)
                    return Math.Round((ValorIbs + ValorIbsMunicipio) * (1m - (PercentualCreditoPresumidoIbs / 100m)), 2,
                        MidpointRounding.AwayFromZero);

                return 0.00m;
            }
        }

        /// <summary>
        /// CBS counterpart of the IBS credit, using only ValorCbs. The result is rounded to two
        /// places with midpoints away from zero.
        /// </summary>
        public virtual decimal ValorCreditoPresumidoCbs
        {
            get
            {
                var creditoPresumidoVisivel =
                    new ClassificacaoTributariaIbsCbsValueObjectRepository().ObterClassificacao(SituacaoTributaria?.Codigo ?? 0,
                        ClassificacaoTributariaIbsCbs?.Codigo ?? 0);

                if ((creditoPresumidoVisivel != null) && (creditoPresumidoVisivel.ObterPercentuaisCreditoPresumidoVisivel == true) &&
                                PercentualCreditoPresumidoCbs > 0)
                    return Math.Round(ValorCbs * (1m - (PercentualCreditoPresumidoCbs / 100m)), 2,
                        MidpointRounding.AwayFromZero);

                return 0.00m;
            }
        }

        /// <summary>
        /// Fixed at 100, so this class applies no reduction to the base. It is virtual, so a
        /// derived class can change it.
        /// </summary>
        public virtual decimal PercentualBaseCalculo => 100m;

        public override string ToString() => string.Format("{0}", base.ToString());

        /// <summary>
        /// Keeps the base class's handling of the item and also stores a local copy for this
        /// class's computed properties.
        /// </summary>
        public override void SetarItem(IItemDocumentoAuxiliar item)
        {
            base.SetarItem(item);
            Item = item;
        }
    }
}
