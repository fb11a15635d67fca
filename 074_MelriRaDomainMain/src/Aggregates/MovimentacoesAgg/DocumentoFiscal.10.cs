/*
 * Derives a fiscal document's totals from its line items. Nearly every read-only property drops
 * items whose Cancelado flag is true, narrows to products, services or a tax interface, and adds
 * one field with SumDecimal. Each read therefore recomputes from the current Itens, and nothing
 * here is cached. ICMS, ICMS ST, FCP, ISS, PIS, COFINS, Simples Nacional, import tax and IBS/CBS
 * figures follow the same pattern and differ in which per-item tax record they read. Freight,
 * insurance, other charges and the discount are stored values that ValorTotalDocumento combines
 * with the item total, while HasMovimentacaoReferenciada relies on IsNotaFiscalEletronica to
 * decide which referenced movements count for the document's species.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using MelriRa.Application.Main.Dto.MovimentacoesDto;
using MelriRa.Application.Main.Dto.MovimentacoesDto.Itens;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;
using MelriRa.Infrastructure.Data.Core.Enums;
using MongoDB.Bson;
using ReformaTributaria = MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    public abstract partial class DocumentoFiscal : DocumentoAuxiliar, IMovimentacaoEfetivacao, IMovimentacaoPagamentoRecebimento
    {
        /// <summary>
        /// Nullable, and ValorTotalDocumento treats null as no discount at all rather than failing.
        /// </summary>
        public virtual decimal? ValorDesconto { get; set; }

        /// <summary>
        /// Flattens every tax record returned by Tributacoes() on each uncancelled item, of any
        /// type. The nullable cast with ?? 0 makes a missing base count as zero instead of breaking
        /// the sum.
        /// </summary>
        public virtual decimal BaseCalculoIcms
        {
            get
            {
                return Itens.Where(x => x.Cancelado == false).SelectMany(x => x.Tributacoes()).SumDecimal(x => (decimal?)x.BaseCalculoIcms ?? 0);
            }
        }

        /// <summary>
        /// Built like BaseCalculoIcms over the same flattened tax records, with a missing value
        /// counted as zero.
        /// </summary>
        public virtual decimal ValorIcms
        {
            get
            {
                return Itens.Where(x => x.Cancelado == false).SelectMany(x => x.Tributacoes())
                    .SumDecimal(x => (decimal?)x.ValorIcms ?? 0);
            }
        }

        /// <summary>
        /// Only tax records implementing IPercentualSubstituicaoTributaria add to the sum, and
        /// OfType drops the rest without error, so an item with no ST record adds nothing. No
        /// product or service filter is applied here, unlike the FCP ST totals below.
        /// </summary>
        public virtual decimal BaseCalculoIcmsSt
        {
            get
            {
                return Itens.Where(x => x.Cancelado == false).SelectMany(x => x.Tributacoes()).OfType<IPercentualSubstituicaoTributaria>().SumDecimal(x => x.ValorBaseCalculoSt);
            }
        }

        public virtual decimal ValorIcmsSt
        {
            get
            {
                return Itens.Where(x => x.Cancelado == false).SelectMany(x => x.Tributacoes()).OfType<IPercentualSubstituicaoTributaria>().SumDecimal(x => x.ValorSt);
            }
        }

        /// <summary>
        /// Retained ST comes from records implementing
        /// IPercentualCobradoAnteriormentePorSubstituicaoTributaria; any other record type is
        /// skipped.
        /// </summary>
        public virtual decimal BaseCalculoIcmsStRetido
        {
            get
            {
                return Itens.Where(x => x.Cancelado == false).SelectMany(x => x.Tributacoes()).OfType<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>().SumDecimal(x => x.BaseCalculoStRetido);
            }
        }

        public virtual decimal ValorIcmsStRetido
        {
            get
            {
                return Itens.Where(x => x.Cancelado == false).SelectMany(x => x.Tributacoes()).OfType<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>().SumDecimal(x => x.ValorIcmsStRetido);
            }
        }

        /// <summary>
        /// Cast requires every item whose TipoItem is Servico to implement
        /// IItemDocumentoFiscalServico, or enumeration throws. When To&lt;IISSNormal&gt;() yields
        /// null for an item's ISS, that item adds 0.
        /// </summary>
        public virtual decimal BaseCalculoIss
        {
            get
            {
                return Itens.Where(x => x.Cancelado == false).Where(i => i.TipoItem == TipoItem.Servico).Cast<IItemDocumentoFiscalServico>().SumDecimal(iss =>
                {
                    var impostoIss = iss.ISS.To<IISSNormal>();
                    if (impostoIss == null) return 0;
                    return impostoIss.ValorBaseCalculo;
                });
            }
        }

        /// <summary>
        /// The rate is stored as a percentage and divided by 100 before use. For example, a base of
        /// 1000 with Aliquota 5 gives 1000 * 0.05 = 50, and two such items give 100.
        /// </summary>
        public virtual decimal ValorIssNormal
        {
            get
            {
                return Itens.Where(x => x.Cancelado == false).Where(i => i.TipoItem == TipoItem.Servico).Cast<IItemDocumentoFiscalServico>().SumDecimal(iss =>
                {
                    var impostoIss = iss.ISS.To<IISSNormal>();
                    if (impostoIss == null) return 0;
                    return impostoIss.ValorBaseCalculo * (impostoIss.Aliquota / 100);
                });
            }
        }

        /// <summary>
        /// Converts ISS to the broader IISS view rather than IISSNormal, so an item can count here
        /// even when it adds nothing to ValorIssNormal. A null conversion adds 0.
        /// </summary>
        public virtual decimal ValorIssRetido
        {
            get
            {
                return Itens.Where(x => x.Cancelado == false).Where(i => i.TipoItem == TipoItem.Servico).Cast<IItemDocumentoFiscalServico>().SumDecimal(iss =>
                {
                    var impostoIss = iss.ISS.To<IISS>();
                    if (impostoIss == null) return 0;
                    return impostoIss.ValorIrrf + impostoIss.ValorCpp;
                });
            }
        }

        public virtual decimal ValorIpi
        {
            get
            {
                return Itens.Where(x => x.Cancelado == false).Where(i => i.TipoItem == TipoItem.Servico).Cast<IItemDocumentoFiscalServico>().SumDecimal(servico =>
                {
                    var ipi = servico.IPI.To<IValorBaseCalculo>();
                    if (ipi == null) return 0;
                    return ipi.ValorBaseCalculo;
                });
            }
        }

        /// <summary>
        /// Selects items by interface with OfType instead of by TipoItem. Any item implementing
        /// IItemDocumentoFiscalServico counts whatever its TipoItem, and items that don't implement
        /// it are skipped silently.
        /// </summary>
        public virtual decimal BaseCalculoPisServico
        {
            get
            {

                return Itens.Where(x => x.Cancelado == false).OfType<IItemDocumentoFiscalServico>().SumDecimal(servico =>
                {
                    var pisServico = servico.PIS.To<IValorBaseCalculo>();
                    if (pisServico == null) return 0;
                    return pisServico.ValorBaseCalculo;
                });
            }
        }

        /// <summary>
        /// Uses the TipoItem filter plus Cast, so a Servico item lacking the service interface
        /// throws here. The PIS record is read through IValor, and a null conversion adds 0.
        /// </summary>
        public virtual decimal ValorPisServico
        {
            get
            {
                return Itens.Where(x => x.Cancelado == false).Where(i => i.TipoItem == TipoItem.Servico).Cast<IItemDocumentoFiscalServico>().SumDecimal(servico =>
                {
                    var pisServico = servico.PIS.To<IValor>();
                    if (pisServico == null) return 0;
                    return pisServico.Valor;
                });
            }
        }

        /// <summary>
        /// Same selection as BaseCalculoPisServico: items are chosen by interface with OfType, and
        /// a null IValorBaseCalculo conversion of COFINS adds 0.
        /// </summary>
        public virtual decimal BaseCalculoCofinsServico
        {
            get
            {
                return Itens.Where(x => x.Cancelado == false).OfType<IItemDocumentoFiscalServico>().SumDecimal(servico =>
                {
                    var cofinsServico = servico.COFINS.To<IValorBaseCalculo>();
                    if (cofinsServico == null) return 0;
                    return cofinsServico.ValorBaseCalculo;
                });
            }
        }

        /// <summary>
        /// Same selection as ValorPisServico, reading the COFINS record through IValor, with a null
        /// conversion adding 0.
        /// </summary>
        public virtual decimal ValorCofinsServico
        {
            get
            {
                return Itens.Where(x => x.Cancelado == false).Where(i => i.TipoItem == TipoItem.Servico).Cast<IItemDocumentoFiscalServico>().SumDecimal(servico =>
                {
                    var cofinsServico = servico.COFINS.To<IValor>();
                    if (cofinsServico == null) return 0;
                    return cofinsServico.Valor;
                });
            }
        }

        /// <summary>
        /// Stored rather than derived from items. It is added to the document total together with
        /// ValorSeguro and ValorOutras.
        /// </summary>
        public virtual decimal ValorFrete { get; set; }

        public virtual decimal ValorSeguro { get; set; }

        public virtual decimal ValorOutras { get; set; }

        /// <summary>
        /// Sums TotalLiquido of uncancelled items only, so cancelling an item lowers this total and
        /// ValorTotalDocumento on the next read.
        /// </summary>
        public virtual decimal ValorTotalItens
        {
            get { return Itens.Where(x => x.Cancelado == false).SumDecimal(x => x.TotalLiquido); }
        }

        /// <summary>
        /// Example: items 100, freight 10, insurance 5, other 2 and discount 7 give 100 + 10 + 5 +
        /// 2 - 7 = 110. With a null discount the result is 117.
        /// </summary>
        public virtual decimal ValorTotalDocumento
        {
            get { return ValorTotalItens + ValorFrete + ValorSeguro + ValorOutras - (ValorDesconto ?? 0); }
        }

        /// <summary>
        /// Limited to product items and cast to IItemDocumentoFiscalProduto, then reads the same
        /// ValorBaseCalculoSt as BaseCalculoIcmsSt. When every ST record belongs to a product item,
        /// the two totals are equal.
        /// </summary>
        public virtual decimal BaseCalculoFcpSt
        {
            get
            {
                return Itens
                    .Where(x => x.Cancelado == false)
                    .Where(x => x.TipoItem == TipoItem.Produto)
                    .Cast<IItemDocumentoFiscalProduto>()
                    .SelectMany(i => i.Tributacoes())
                    .OfType<IPercentualSubstituicaoTributaria>()
                    .SumDecimal(x => x.ValorBaseCalculoSt);
            }
        }

        /// <summary>
        /// Same product-only selection as BaseCalculoFcpSt, summing ValorFcpSt of the ST records.
        /// </summary>
        public virtual decimal ValorFcpSt
        {
            get
            {
                return Itens.Where(x => x.Cancelado == false).Where(x => x.TipoItem == TipoItem.Produto).Cast<IItemDocumentoFiscalProduto>().SelectMany(i => i.Tributacoes())
                            .OfType<IPercentualSubstituicaoTributaria>().SumDecimal(x => x.ValorFcpSt);
            }
        }

        /// <summary>
        /// Reads the single Percentual of each product instead of its Tributacoes() list. A
        /// Percentual that is null or lacks the retained-ST interface is dropped by OfType.
        /// </summary>
        public virtual decimal BaseCalculoFcpStRetido
        {
            get
            {
                return Itens
                    .Where(x => x.Cancelado == false)
                    .Where(x => x.TipoItem == TipoItem.Produto)
                    .Cast<IItemDocumentoFiscalProduto>()
                    .Select(i => i.Percentual)
                    .OfType<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>()
                    .SumDecimal(x => x.ValorFcpStRetido);
            }
        }

        public virtual decimal ValorFcpStRetido
        {
            get
            {
                return Itens
                    .Where(x => x.Cancelado == false)
                    .Where(x => x.TipoItem == TipoItem.Produto)
                    .Cast<IItemDocumentoFiscalProduto>()
                    .Select(i => i.Percentual)
                    .OfType<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>()
                    .SumDecimal(x => x.ValorFcpStRetido);
            }
        }

        /// <summary>
        /// Only product items whose Percentual implements IPercentualSimplesNacional contribute
        /// their ValorCreditoSimplesNacional; service items never count.
        /// </summary>
        public virtual decimal ValorSimplesNacional
        {
            get
            {
                return Itens.Where(x => x.Cancelado == false)
                            .Where(x => x.TipoItem == TipoItem.Produto)
                            .Cast<IItemDocumentoFiscalProduto>()
                            .Select(i => i.Percentual)
                            .OfType<IPercentualSimplesNacional>()
                            .SumDecimal(x => x.ValorCreditoSimplesNacional);

            }
        }

        /// <summary>
        /// Import tax is taken from product items whose Percentual implements
        /// IPercentualImpostoImportacao, with every other item adding nothing.
        /// </summary>
        public virtual decimal ValorImpostoImportacao
        {
            get
            {
                return Itens.Where(x => x.Cancelado == false)
                            .Where(x => x.TipoItem == TipoItem.Produto)
                            .Cast<IItemDocumentoFiscalProduto>()
                            .Select(i => i.Percentual)
                            .OfType<IPercentualImpostoImportacao>()
                            .SumDecimal(x => x.ValorImposto);
            }
        }

        /// <summary>
        /// Stored and nullable, and not computed from Itens, so it keeps whatever value was
        /// assigned.
        /// </summary>
        public virtual decimal? VlBcContribuicaoPrevidenciariaSobreReceita { get; set; }

        public virtual decimal? VlContribuicaoPrevidenciariaSobreReceita { get; set; }

        /// <summary>
        /// This property and the three Vl properties after it each read one field of the NCMNBS
        /// record on uncancelled product items, and they apply the same filter and cast.
        /// </summary>
        public virtual decimal BaseCalculoIbsCbs
        {
            get
            {
                return Itens
                    .Where(x => x.Cancelado == false)
                    .Where(i => i.TipoItem == TipoItem.Produto)
                    .Cast<IItemDocumentoFiscalProduto>()
                    .Select(i => i.NCMNBS)
                    .SumDecimal(x => x.ValorFederal);
            }
        }

        public virtual decimal? VlIbsEstadual
        {
            get
            {
                return Itens
                    .Where(x => x.Cancelado == false)
                    .Where(i => i.TipoItem == TipoItem.Produto)
                    .Cast<IItemDocumentoFiscalProduto>()
                    .Select(i => i.NCMNBS)
                    .SumDecimal(x => x.ValorEstadual);
            }
        }

        public virtual decimal? VlIbsMunicipal
        {
            get
            {
                return Itens
                    .Where(x => x.Cancelado == false)
                    .Where(i => i.TipoItem == TipoItem.Produto)
                    .Cast<IItemDocumentoFiscalProduto>()
                    .Select(i => i.NCMNBS)
                    .SumDecimal(x => x.ValorMunicipal);
            }
        }

        public virtual decimal? VlCbs
        {
            get
            {
                return Itens
                    .Where(x => x.Cancelado == false)
                    .Where(i => i.TipoItem == TipoItem.Produto)
                    .Cast<IItemDocumentoFiscalProduto>()
                    .Select(i => i.NCMNBS)
                    .SumDecimal(x => x.ValorAproximadoImpostos);
            }
        }

        public virtual decimal? PercImpostosReformaTributaria
        {
            get
            {
                return Itens
                    .Where(x => x.Cancelado == false)
                    .OfType<IItemDocumentoAuxiliar>()
                    .Select(i => i.PercentualReformaTributaria)
                    .SumDecimal(x => x.ValorBaseCalculo);
            }
        }

        /// <summary>
        /// The ReformaTributaria alias points at the tax-reform Percentuais interfaces, separate
        /// from the state-tax namespace imported above. Deferral records are gathered from every
        /// uncancelled item, products and services alike.
        /// </summary>
        public virtual decimal? ValorDiferidoIbs
        {
            get
            {
                return Itens
                    .Where(x => x.Cancelado == false)
                    .SelectMany(x => x.Tributacoes())
                    .OfType<ReformaTributaria.IPercentualComDiferimento>()
                    .SumDecimal(x => x.ValorDiferimentoIbs);
            }
        }

        /// <summary>
        /// Same deferral records as ValorDiferidoIbs, summing the municipal share.
        /// </summary>
        public virtual decimal? ValorDiferidoIbsMunicipio
        {
            get
            {
                return Itens
                    .Where(x => x.Cancelado == false)
                    .SelectMany(x => x.Tributacoes())
                    .OfType<ReformaTributaria.IPercentualComDiferimento>()
                    .SumDecimal(x => x.ValorDiferimentoIbsMunicipio);
            }
        }

        /// <summary>
        /// Same deferral records again, summing the CBS deferral.
        /// </summary>
        public virtual decimal? ValorDiferidoCbs
        {
            get
            {
                return Itens
                    .Where(x => x.Cancelado == false)
                    .SelectMany(x => x.Tributacoes())
                    .OfType<ReformaTributaria.IPercentualComDiferimento>()
                    .SumDecimal(x => x.ValorDiferimentoCbs);
            }
        }

        /// <summary>
        /// Uses the single ReformaTributaria record of each item rather than the Tributacoes()
        /// list. Items that don't implement IItemDocumentoAuxiliar are skipped by OfType.
        /// </summary>
        public virtual decimal? ValorIbs
        {
            get
            {
                return Itens
                    .Where(x => x.Cancelado == false)
                    .OfType<IItemDocumentoAuxiliar>()
                    .Select(i => i.ReformaTributaria)
                    .SumDecimal(x => x.ValorIbs);
            }
        }

        /// <summary>
        /// Same per-item ReformaTributaria record as ValorIbs, summing the municipal IBS field.
        /// </summary>
        public virtual decimal? ValorIbsMunicipal
        {
            get
            {
                return Itens
                    .Where(x => x.Cancelado == false)
                    .OfType<IItemDocumentoAuxiliar>()
                    .Select(i => i.ReformaTributaria)
                    .SumDecimal(x => x.ValorIbsMunicipio);
            }
        }

        /// <summary>
        /// Same per-item ReformaTributaria record as ValorIbs, summing CBS.
        /// </summary>
        public virtual decimal? ValorCbs
        {
            get
            {
                return Itens
                    .Where(x => x.Cancelado == false)
                    .OfType<IItemDocumentoAuxiliar>()
                    .Select(i => i.ReformaTributaria)
                    .SumDecimal(x => x.ValorCbs);
            }
        }

        /// <summary>
        /// A record counts only when its CodigoCreditoPresumidoIbsCbs is present and its Codigo
        /// equals exactly this value. The null check comes first, so a missing code excludes the
        /// record instead of throwing.
        /// </summary>
        public virtual decimal? ValorCreditoPresumidoIbs
        {
            get
            {
                return Itens
                    .Where(x => x.Cancelado == false)
                    .SelectMany(x => x.Tributacoes())
                    .OfType<ReformaTributaria.IPercentualCreditoPresumido>()
                    .Where(x => x.CodigoCreditoPresumidoIbsCbs != null
                            && x.CodigoCreditoPresumidoIbsCbs.Codigo == 210001)
                    .SumDecimal(x => x.ValorCreditoPresumidoIbs);
            }
        }

        /// <summary>
        /// Filters on a different Codigo than ValorCreditoPresumidoIbs. A record therefore feeds at
        /// most one of the two presumed-credit totals, and its other credit field is not summed
        /// anywhere here.
        /// </summary>
        public virtual decimal? ValorCreditoPresumidoCbs
        {
            get
            {
                return Itens
                    .Where(x => x.Cancelado == false)
                    .SelectMany(x => x.Tributacoes())
                    .OfType<ReformaTributaria.IPercentualCreditoPresumido>()
                    .Where(x => x.CodigoCreditoPresumidoIbsCbs != null
                            && x.CodigoCreditoPresumidoIbsCbs.Codigo == 210002)
                    .SumDecimal(x => x.ValorCreditoPresumidoCbs);
            }
        }

        /// <summary>
        /// Credit reversal amounts come from records implementing IPercentualEstornoCredito on any
        /// uncancelled item.
        /// </summary>
        public virtual decimal? ValorIbsEstornoCredito
        {
            get
            {
                return Itens
                    .Where(x => x.Cancelado == false)
                    .SelectMany(x => x.Tributacoes())
                    .OfType<ReformaTributaria.IPercentualEstornoCredito>()
                    .SumDecimal(x => x.ValorIbsASerEstornado);
            }
        }

        /// <summary>
        /// Same reversal records as ValorIbsEstornoCredito, summing the CBS amount to be reversed.
        /// </summary>
        public virtual decimal? ValorCbsEstornoCredito
        {
            get
            {
                return Itens
                    .Where(x => x.Cancelado == false)
                    .SelectMany(x => x.Tributacoes())
                    .OfType<ReformaTributaria.IPercentualEstornoCredito>()
                    .SumDecimal(x => x.ValorCbsASerEstornado);
            }
        }

        /// <summary>
        /// Any stops at the first qualifying referenced movement. An empty
        /// MovimentacoesReferenciadas gives false.
        /// </summary>
        public bool HasMovimentacaoReferenciada
        {
            get
            {
                return MovimentacoesReferenciadas.Any(IsNotaFiscalEletronica);
            }
        }

        /// <summary>
        /// Decides per referenced movement whether it counts for this document, based on the
        /// document's own species name rather than the movement's.
        /// </summary>
        private bool IsNotaFiscalEletronica(MovimentacaoReferenciada m)
        {
            // The species name is matched by exact, case-sensitive string comparison, so any
            // spelling other than these cases falls through to the default.
            switch (this.GetSpecieName())
            {
                // Coupon-type documents accept only referenced coupons, electronic or not.
                case "CFe":
                case "Cupom":
                    return m is CupomFiscalReferenciado || m is CupomFiscalEletronicoReferenciado;

                // NF-e documents accept only the four referenced invoice types listed; a
                // referenced coupon does not count.
                case "NF-e":
                    return (m is NotaFiscalCompraReferenciada || m is NotaFiscalConsumidorEletronica || m is NotaFiscalEletronicaEntradaReferenciada || m is NotaFiscalEletronicaSaidaReferenciada);
            }
            // For any other species, every referenced movement qualifies, so
            // HasMovimentacaoReferenciada is true whenever at least one exists.
            return true;
        }
    }
}
