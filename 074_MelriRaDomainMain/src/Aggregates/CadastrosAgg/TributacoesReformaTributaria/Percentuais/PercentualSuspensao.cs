/*
 * Computes IBS and CBS amounts for a suspension-type tax percentage tied to a document item. Every
 * monetary value is derived on each read rather than stored. The base comes from the item's
 * reform-tax base value and PercentualBaseCalculo. Each tax value applies an effective rate, which
 * is the stored rate cut by any government-purchase reduction. Regular values reuse the same base
 * with rates from PercentualRegular, and presumed-credit values depend on a classification looked
 * up from the situation and classification codes.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;
using MoreLinq;
using System;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais
{
    public class PercentualSuspensao : PercentualReformaTributaria, IGrupoIbsCbs550
    {
        /// <summary>
        /// Assigned only through SetarItem; while it is null, the base calculation receives 0 as
        /// the item value.
        /// </summary>
        protected IItemDocumentoAuxiliar Item;

        public virtual decimal ValorBaseCalculo
        {
            get
            {
                // The item value is scaled by PercentualBaseCalculo, which this class fixes at
                // 100.
                return CalculoService.CalcularBaseCalculoImposto(Item?.ValorParaCalculoBaseImpostoReformaTributaria ?? 0m, PercentualBaseCalculo);
            }
        }

        public virtual decimal AliquotaIbsMunicipio { get; protected set; }

        public virtual decimal AliquotaIbs { get; protected set; }

        public virtual decimal AliquotaCbs { get; protected set; }

        public virtual decimal ValorIbs
        {
            get
            {
                // Uses the effective rate rather than AliquotaIbs directly, so any
                // government-purchase reduction is already applied here.
                return CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualEfetivoIbs);
            }
        }

        public virtual decimal ValorCbs
        {
            get
            {
                return CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualEfetivoCbs);
            }
        }

        public virtual decimal ValorIbsMunicipio
        {
            get
            {
                return CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualEfetivoIbsMunicipio);
            }
        }

        public virtual decimal PercentualIcmsProgressivo { get; protected set; }

        public virtual decimal PercentualCreditoPresumidoIbs { get; protected set; }

        public virtual decimal PercentualCreditoPresumidoCbs { get; protected set; }

        public virtual decimal ValorCreditoPresumidoIbs
        {
            get
            {
                // A new repository lookup runs on every read, and a missing situation or
                // classification is passed as code 0.
                var classificacao = new ClassificacaoTributariaIbsCbsValueObjectRepository()
                        .ObterClassificacao(SituacaoTributaria?.Codigo ?? 0, ClassificacaoTributariaIbsCbs?.Codigo ?? 0);

                // No classification or a non-positive credit percentage yields zero credit.
                if (classificacao == null || PercentualCreditoPresumidoIbs <= 0)
                {
                    return 0m;
                }
                if (!classificacao.ObterPercentuaisCreditoPresumidoVisivel)
                {
                    return 0m;
                }
                // Applies the complement of the percentage to the state and municipal IBS
                // together. For example, 10 plus 5 with 20 percent gives 15 × 0.8 = 12.00, rounded
                // to two places with midpoints away from zero.
                return Math.Round((ValorIbs + ValorIbsMunicipio) * (1m - (PercentualCreditoPresumidoIbs / 100m)), 2, MidpointRounding.AwayFromZero);
            }

        }

        public virtual decimal ValorCreditoPresumidoCbs
        {
            get
            {
                var classificacao = new ClassificacaoTributariaIbsCbsValueObjectRepository()
                        .ObterClassificacao(SituacaoTributaria?.Codigo ?? 0, ClassificacaoTributariaIbsCbs?.Codigo ?? 0);

                if (classificacao == null || PercentualCreditoPresumidoCbs <= 0)
                {
                    return 0m;
                }
                if (!classificacao.ObterPercentuaisCreditoPresumidoVisivel)
                {
                    return 0m;
                }
                // Same rule as the IBS credit, but over CBS alone.
                return Math.Round(ValorCbs * (1m - (PercentualCreditoPresumidoCbs / 100m)), 2, MidpointRounding.AwayFromZero);
            }
        }

        public virtual decimal ValorIbsRegular
        {
            get
            {
                // Regular values take the PercentualRegular rates without the government-purchase
                // reduction, and use a rate of 0 when no PercentualRegular is set.
                return CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualRegular?.AliquotaIbsUf ?? 0m);
            }
        }

        public virtual decimal ValorIbsRegularMunicipio
        {
            get
            {
                return CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualRegular?.AliquotaIbsMunicipio ?? 0m);
            }
        }

        public virtual decimal ValorCbsRegular
        {
            get
            {
                return CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualRegular?.AliquotaCbs ?? 0m);
            }
        }

        public virtual CodigoCreditoPresumidoIbsCbs CodigoCreditoPresumidoIbsCbs { get; protected set; }

        public virtual PercentualRegular PercentualRegular { get; protected set; }

        public virtual decimal AliquotaAdRemIbs { get; protected set; }

        public virtual decimal AliquotaAdRemCbs { get; protected set; }

        /// <summary>
        /// The base is fixed at 100 percent and the rate reductions at zero, though subclasses can
        /// override these virtual members.
        /// </summary>
        public virtual decimal PercentualBaseCalculo => 100m;

        public virtual decimal PercentualReducaoAliquotaIbs => 0m;

        public virtual decimal PercentualReducaoAliquotaCbs => 0m;

        public virtual decimal PercentualReducaoAliquotaIbsMunicipio => 0m;

        public virtual decimal PercentualReducaoCompraGovernamental
        {
            get
            {
                var itemConsumidor = Item.To<IItemDocumentoFiscalSaida>();
                // The reduction applies only when the item converts to an output fiscal item
                // flagged as a government sale; otherwise it is 0.
                return itemConsumidor?.VendaOrgaoGovernamental == true ? itemConsumidor.PercentualReducaoAliquota : 0m;
            }
        }

        public virtual decimal PercentualEfetivoIbs
        {
            get
            {
                // For example, a rate of 0.1 with a 40 percent reduction gives 0.1 × 0.6 = 0.06.
                return AliquotaIbs * (1m - (PercentualReducaoCompraGovernamental / 100m));
            }
        }

        public virtual decimal PercentualEfetivoIbsMunicipio
        {
            get
            {
                return AliquotaIbsMunicipio * (1m - (PercentualReducaoCompraGovernamental / 100m));
            }
        }

        public virtual decimal PercentualEfetivoCbs
        {
            get
            {
                return AliquotaCbs * (1m - (PercentualReducaoCompraGovernamental / 100m));
            }
        }

        public override string ToString()
        {
            return $"{base.ToString()}";
        }

        public override void SetarItem(IItemDocumentoAuxiliar item)
        {
            // The base class handles the item first, then the local reference used by the computed
            // values is stored.
            base.SetarItem(item);
            Item = item;
        }

        public PercentualSuspensao()
        {
            // Both rates start at zero, and because their setters are protected only derived code
            // can change them.
            AliquotaIbs = 0m;
            AliquotaCbs = 0m;
        }

    }
}
