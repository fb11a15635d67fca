/*
 * Projects a transport document's tax data onto the Imp object used by the electronic document
 * classes, through one extension method. It first builds the ICMS group from the document's
 * Imposto, then the optional interstate-split group from ImpostoPartilha. Next it builds the
 * IBS/CBS subgroups from ImpostoReformaTributaria and nests them into one IBSCBS object. A server
 * configuration flag then decides whether the IBS/CBS block and the total document value reach the
 * returned Imp. Each step reads only the aggregate and builds new objects, so the order only
 * matters where later builders take earlier results as arguments.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Impostos;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Impostos.IbsCbs;
using MelriRa.Infrastructure.Crosscutting.Helper;
using gCBS = MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Impostos.IbsCbs.gCBS;
using gRed = MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Impostos.IbsCbs.gRed;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ConhecimentosTransporteEletronicoTransporte
{
    /// <summary>
    /// Static holder for the MorfarImp extension; it keeps no state, so calls need no ordering
    /// between documents.
    /// </summary>
    public static class ImpCteProjection
    {
        /// <summary>
        /// Needs both cte and configuracaoServidor to be non-null, because it dereferences both
        /// without checks. Every optional group ends up either fully built or null, never partly
        /// filled.
        /// </summary>
        public static Imp MorfarImp(this ConhecimentoTransporteEletronico cte, ConfiguracaoServidor configuracaoServidor)
        {
            // Each setter reads one capability interface of the tax object. When To yields null
            // because the tax does not carry that capability, the value falls back to 0. For
            // example, a Simples Nacional tax without substitution data sends 0 for all three ST
            // fields.
            var icmsBasico = IcmsFactory.Init()
                .SetarCodigoSituacaoTributaria(cte.Imposto.CodigoSituacaoTributaria)
                .SetarIsSimplesNacional(cte.Imposto.Is<ImpostoSimplesNacional>())
                .SetarIsOutraUf(cte.Imposto.Is<ImpostoOutraUf>())
                .SetarPercentualIcms(cte.Imposto.To<IImpostoTributado>()?.PercentualIcms ?? 0)
                .SetarBaseCalculoIcms(cte.Imposto.To<IImpostoTributado>()?.ValorBaseCalculoIcms ?? 0)
                .SetarValorIcms(cte.Imposto.To<IImpostoTributado>()?.ValorIcms ?? 0)
                .SetarPercentualReducaoBaseCalculo(cte.Imposto.To<IImpostoReducaoBaseCalculo>()?.PercentualReducaoBaseCalculoIcms ?? 0)
                .SetarPercentualIcmsSTRetido(cte.Imposto.To<ISubtituicaoTributaria>()?.PercentualIcmsSTRetido ?? 0)
                .SetarValorBaseCalculoSTRetido(cte.Imposto.To<ISubtituicaoTributaria>()?.ValorBaseCalculoIcmsSTRetido ?? 0)
                .SetarValorIcmsSTRetido(cte.Imposto.To<ISubtituicaoTributaria>()?.ValorIcmsSTRetido ?? 0)
                .SetarValorCredito(cte.Imposto.To<IValorCredito>()?.ValorCredito ?? 0)
                .Criar();

            // The ICMS wrapper only carries the basic group built above, so the variant of the tax
            // is decided entirely inside IcmsFactory.
            var icms = ICMS.Criar()
                .ComTipoIcms(icmsBasico);

            // ICMSUFFim exists only when the document has an ImpostoPartilha. Otherwise the field
            // stays null and Imp receives no split group.
            var icmsUFFim = cte.ImpostoPartilha.IsNotNull() ? ICMSUFFim
                .Criar()
                .ComValorBaseCalculoUFFim(cte.ImpostoPartilha.ValorBaseCalculoUFFim)
                .ComPercentualFCPUFFim(cte.ImpostoPartilha.PercentualFundoCombatePobreza)
                .ComPercentualICMSUFFim(cte.ImpostoPartilha.PercentualIcmsInterno)
                .ComPercentualICMSInterestadual(cte.ImpostoPartilha.PercentualIcmsInterno)
                .ComValorFCPUFFim(cte.ImpostoPartilha.ValorFundoCombatePobreza)
                .ComValorICMSUFFim(cte.ImpostoPartilha.ValorIcmsUFFim)
                .ComValorICMSUFInicio(cte.ImpostoPartilha.ValorIcmsUFInicio) : null;

            // The lifted comparison is false when To yields null or the percentage is 0 or
            // negative. In that case gDif01 is null. With PercentualDiferimentoIbs 5, the group
            // carries 5 and ValorDiferimentoIbs.
            var gDif01 = cte.ImpostoReformaTributaria.To<IImpostoPercentualComDiferimento>()?.PercentualDiferimentoIbs > 0
                ? gDif.Criar()
                    .ComPercentualDiferimento(cte.ImpostoReformaTributaria.To<IImpostoPercentualComDiferimento>()?.PercentualDiferimentoIbs ?? 0)
                    .ComValorDiferimento(cte.ImpostoReformaTributaria.To<IImpostoPercentualComDiferimento>()?.ValorDiferimentoIbs ?? 0)
                : null;

            // The state-level IBS reduction group is created only for a positive reduction
            // percentage, and it pairs that percentage with PercentualEfetivoIbs. A reduction of 0
            // gives null.
            var gRed01 = cte.ImpostoReformaTributaria.To<IImpostoReducaoBaseCalculoIbsCbs>()?.PercentualReducaoAliquotaIbs > 0
                 ? gRed.Criar()
                   .ComPercentualReducaoAliquota(cte.ImpostoReformaTributaria.To<IImpostoReducaoBaseCalculoIbsCbs>()?.PercentualReducaoAliquotaIbs ?? 0)
                   .ComPercentualAliquotaEfetiva(cte.ImpostoReformaTributaria.To<IImpostoReducaoBaseCalculoIbsCbs>()?.PercentualEfetivoIbs ?? 0)
                 : null;

            // Same rule as gDif01, applied to the municipal IBS fields. This result goes into
            // gIBSMun, not gIBSUF.
            var gDifMun01 = cte.ImpostoReformaTributaria.To<IImpostoPercentualComDiferimento>()?.PercentualDiferimentoIbsMunicipio > 0
                ? gDif.Criar()
                    .ComPercentualDiferimento(cte.ImpostoReformaTributaria.To<IImpostoPercentualComDiferimento>()?.PercentualDiferimentoIbsMunicipio ?? 0)
                    .ComValorDiferimento(cte.ImpostoReformaTributaria.To<IImpostoPercentualComDiferimento>()?.ValorDiferimentoIbsMunicipio ?? 0)
                : null;

            // Municipal counterpart of gRed01, built from the municipality reduction and effective
            // percentages.
            var gRedMun01 = cte.ImpostoReformaTributaria.To<IImpostoReducaoBaseCalculoIbsCbs>()?.PercentualReducaoAliquotaIbsMunicipio > 0
                 ? gRed.Criar()
                   .ComPercentualReducaoAliquota(cte.ImpostoReformaTributaria.To<IImpostoReducaoBaseCalculoIbsCbs>()?.PercentualReducaoAliquotaIbsMunicipio ?? 0)
                   .ComPercentualAliquotaEfetiva(cte.ImpostoReformaTributaria.To<IImpostoReducaoBaseCalculoIbsCbs>()?.PercentualEfetivoIbsMunicipio ?? 0)
                 : null;

            // Deferral group for CBS, used inside gCBS. It is null unless PercentualDiferimentoCbs
            // is positive.
            var gDif02 = cte.ImpostoReformaTributaria.To<IImpostoPercentualComDiferimento>()?.PercentualDiferimentoCbs > 0
                ? gDif.Criar()
                    .ComPercentualDiferimento(cte.ImpostoReformaTributaria.To<IImpostoPercentualComDiferimento>()?.PercentualDiferimentoCbs ?? 0)
                    .ComValorDiferimento(cte.ImpostoReformaTributaria.To<IImpostoPercentualComDiferimento>()?.ValorDiferimentoCbs ?? 0)
                : null;

            // Reduction group for CBS. The same positive-percentage rule decides between a built
            // group and null.
            var gRed02 = cte.ImpostoReformaTributaria.To<IImpostoReducaoBaseCalculoIbsCbs>()?.PercentualReducaoAliquotaCbs > 0
                 ? gRed.Criar()
                   .ComPercentualReducaoAliquota(cte.ImpostoReformaTributaria.To<IImpostoReducaoBaseCalculoIbsCbs>()?.PercentualReducaoAliquotaCbs ?? 0)
                   .ComPercentualAliquotaEfetiva(cte.ImpostoReformaTributaria.To<IImpostoReducaoBaseCalculoIbsCbs>()?.PercentualEfetivoCbs ?? 0)
                 : null;

            // Built only when a PercentualRegular object is present; the null-conditional chain
            // compared with true turns a missing object into false. Rates come from
            // PercentualRegular, while the three values come from the tax object itself.
            var gTribRegular01 = cte.ImpostoReformaTributaria.To<IImpostoPercentualRegular>()?.PercentualRegular?.IsNotNull() == true
                ? gTribRegular
                    .Criar()
                    .ComCodigoSituacaoTributariaRegular(cte.ImpostoReformaTributaria.To<IImpostoPercentualRegular>()?.PercentualRegular?.SituacaoTributariaRegular.Codigo ?? 0)
                    .ComCodigoClassificacaoTributariargular(cte.ImpostoReformaTributaria.To<IImpostoPercentualRegular>()?.PercentualRegular?.ClassificacaoTributariaRegularIbsCbs.Codigo ?? 0)
                    .ComPercentualAliquotaEfetivaRegularIbsUf(cte.ImpostoReformaTributaria.To<IImpostoPercentualRegular>()?.PercentualRegular?.AliquotaIbsUf ?? 0)
                    .ComValorRegularIbsUf(cte.ImpostoReformaTributaria.To<IImpostoPercentualRegular>()?.ValorIbsRegular ?? 0)
                    .ComPercentualAliquotaEfetivaRegularIbsMunicipio(cte.ImpostoReformaTributaria.To<IImpostoPercentualRegular>()?.PercentualRegular?.AliquotaIbsMunicipio ?? 0)
                    .ComValorRegularIbsMunicipio(cte.ImpostoReformaTributaria.To<IImpostoPercentualRegular>()?.ValorIbsRegularMunicipio ?? 0)
                    .ComPercentualAliquotaRegularCbs(cte.ImpostoReformaTributaria.To<IImpostoPercentualRegular>()?.PercentualRegular?.AliquotaCbs ?? 0)
                    .ComValorRegularCbs(cte.ImpostoReformaTributaria.To<IImpostoPercentualRegular>()?.ValorCbsRegular ?? 0)
                : null;

            // The IBS presumed-credit group needs a positive IBS presumed percentage. It shares
            // CodigoCreditoPresumidoIbsCbs with the CBS group below.
            var gIbsCredPres = cte.ImpostoReformaTributaria.To<IImpostoPercentualCreditoPresumido>()?.PercentualCreditoPresumidoIbs > 0
                ? gIBSCredPres.Criar()
                    .ComCodigoCreditoPresumido(cte.ImpostoReformaTributaria.To<IImpostoPercentualCreditoPresumido>()?.CodigoCreditoPresumidoIbsCbs.Codigo ?? 0)
                    .ComPercentualCreditoPresumido(cte.ImpostoReformaTributaria.To<IImpostoPercentualCreditoPresumido>()?.PercentualCreditoPresumidoIbs ?? 0)
                    .ComValorCreditoPresumido(cte.ImpostoReformaTributaria.To<IImpostoPercentualCreditoPresumido>()?.ValorCreditoPresumidoIbs ?? 0)
                    .ComValorCreditoPresumidoCondicaoSuspensiva(cte.ImpostoReformaTributaria.To<IImpostoPercentualCreditoPresumido>()?.ValorCreditoPresumidoIbsCondicaoSuspensiva ?? 0)
                : null;

            // Builds the gCBSCredPres group, despite the variable name. It is keyed on the CBS
            // presumed percentage and reads the CBS value fields, including the
            // suspensive-condition value.
            var gIbsCredCprs = cte.ImpostoReformaTributaria.To<IImpostoPercentualCreditoPresumido>()?.PercentualCreditoPresumidoCbs > 0
               ? gCBSCredPres.Criar()
                   .ComCodigoCreditoPresumido(cte.ImpostoReformaTributaria.To<IImpostoPercentualCreditoPresumido>()?.CodigoCreditoPresumidoIbsCbs.Codigo ?? 0)
                   .ComPercentualCreditoPresumido(cte.ImpostoReformaTributaria.To<IImpostoPercentualCreditoPresumido>()?.PercentualCreditoPresumidoCbs ?? 0)
                   .ComValorCreditoPresumido(cte.ImpostoReformaTributaria.To<IImpostoPercentualCreditoPresumido>()?.ValorCreditoPresumidoCbs ?? 0)
                   .ComValorCreditoPresumidoCondicaoSuspensiva(cte.ImpostoReformaTributaria.To<IImpostoPercentualCreditoPresumido>()?.ValorCreditoPresumidoCbsCondicaoSuspensiva ?? 0)
               : null;

            // Present only when VendaOrgaoGovernamental is true. It reuses the same IBS, municipal
            // IBS and CBS rates and values that feed the main gIBSCBS group.
            var tribCompraGov = cte.ImpostoReformaTributaria.VendaOrgaoGovernamental
                ? gTribCompraGov.Criar()
                    .ComPercentualIbsUf(cte.ImpostoReformaTributaria.To<IImpostoTributadoReformaTributaria>()?.AliquotaIbs ?? 0)
                    .ComValorIbsUf(cte.ImpostoReformaTributaria.To<IImpostoTributadoReformaTributaria>()?.ValorIbs ?? 0)
                    .ComPercentualIbsMunicipio(cte.ImpostoReformaTributaria.To<IImpostoTributadoReformaTributaria>()?.AliquotaIbsMunicipio ?? 0)
                    .ComValorIbsMunicipio(cte.ImpostoReformaTributaria.To<IImpostoTributadoReformaTributaria>()?.ValorIbsMunicipio ?? 0)
                    .ComPercentualCbs(cte.ImpostoReformaTributaria.To<IImpostoTributadoReformaTributaria>()?.AliquotaCbs ?? 0)
                    .ComValorCbs(cte.ImpostoReformaTributaria.To<IImpostoTributadoReformaTributaria>()?.ValorCbs ?? 0)
                : null;

            // Assembles the IBS/CBS element. When CodigoSituacaoTributariaIbsCbs equals 410,
            // gIBSCBS is null, and every subgroup built above is discarded even if non-null. For
            // any other code, the UF, municipal and CBS groups are always created, with rates and
            // values defaulting to 0. The optional deferral, reduction, regular, credit and
            // government groups are attached as they are, null included.
            var ibscbs = IBSCBS.Criar()
                .ComCodigoSituacaoTributaria(cte.ImpostoReformaTributaria.CodigoSituacaoTributariaIbsCbs)
                .ComCodigoClassificacaoFiscal(cte.ImpostoReformaTributaria.ClassificacaoTributaria?.Codigo ?? 0)
                .ComIndicadorDeDoacao(cte.ImpostoReformaTributaria.IndicadorDeDoacao)
                .ComgIBSCBS(cte.ImpostoReformaTributaria.CodigoSituacaoTributariaIbsCbs.Equals(410)
                    ? null
                    : gIBSCBS.Criar()
                        .ComValorBaseCalculo(cte.ImpostoReformaTributaria.ValorBaseCalculo)
                        .ComgIBSUF(gIBSUF.Criar()
                            .ComPercentualIbsUf(cte.ImpostoReformaTributaria.To<IImpostoTributadoReformaTributaria>()?.AliquotaIbs ?? 0)
                            .ComgDif(gDif01)
                            .ComgRed(gRed01)
                            .ComValorIbsUf(cte.ImpostoReformaTributaria.To<IImpostoTributadoReformaTributaria>()?.ValorIbsUf ?? 0))
                        .ComgIBSMun(gIBSMun.Criar()
                            .ComPercentualIbsMunicipio(cte.ImpostoReformaTributaria.To<IImpostoTributadoReformaTributaria>()?.AliquotaIbsMunicipio ?? 0)
                            .ComgDif(gDifMun01)
                            .ComgRed(gRedMun01)
                            .ComValorIbsMunicipio(cte.ImpostoReformaTributaria.To<IImpostoTributadoReformaTributaria>()?.ValorIbsMunicipio ?? 0))
                        .ComValorIbs(cte.ImpostoReformaTributaria.To<IImpostoTributadoReformaTributaria>()?.ValorIbs ?? 0)
                        .ComgCBS(gCBS.Criar()
                            .ComPercentualCbs(cte.ImpostoReformaTributaria.To<IImpostoTributadoReformaTributaria>()?.AliquotaCbs ?? 0)
                            .ComgDif(gDif02)
                            .ComgRed(gRed02)
                            .ComValorCbs(cte.ImpostoReformaTributaria.To<IImpostoTributadoReformaTributaria>()?.ValorCbs ?? 0))
                        .ComgTribRegular(gTribRegular01)
                        .ComgIBSCredPres(gIbsCredPres)
                        .ComgCBSCredPres(gIbsCredCprs)
                        .ComgTribCompraGov(tribCompraGov));

            // The ibscbs object is always built, but it only reaches Imp when
            // GerarCamposReferenteReformaTributariaConsumo is true; otherwise ComIBSCBS receives
            // null.
            var imp = Imp.Criar()
                .ComICMS(icms)
                .ComValorTotalTributos(cte.ValorTotalTributos)
                .ComInformacaoAdicionalFisco(HelperString.IsEmptyUseNull(cte.InformacoesAdicionaisInteresseFiscoImposto))
                .ComICMSUFFim(icmsUFFim)
                .ComIBSCBS(!configuracaoServidor.NFe.GerarCamposReferenteReformaTributariaConsumo ? null : ibscbs);

            // Gated by the same flag as IBSCBS. With the flag off, the result has neither the
            // IBS/CBS block nor ValorPrestacaoServico as the total document value.
            if (configuracaoServidor.NFe.GerarCamposReferenteReformaTributariaConsumo) { imp.ComValorTotalDfe(cte.ValorPrestacaoServico); }

            // Returns the Imp assembled above. The method makes no further changes after the flag
            // check.
            return imp;
        }
    }
}
