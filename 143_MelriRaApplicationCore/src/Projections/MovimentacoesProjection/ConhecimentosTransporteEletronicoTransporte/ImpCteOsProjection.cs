/*
 * Turns a stored ConhecimentoTransporteEletronico into the Imp tax group of the outgoing document
 * model through one extension method. The method reads the ICMS data, the optional
 * destination-state split, the optional federal taxes and the IBS/CBS fields and builds each
 * sub-group with its fluent Criar/Com builder. Optional groups come out as null when their source
 * object is missing, when a percentage is not above zero, or when a flag or code rules them out. A
 * server configuration flag decides whether the IBS/CBS group and the total document value end up
 * in the result.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.Impostos;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.Impostos.IbsCbs;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.Impostos.TiposICMS;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;


namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ConhecimentosTransporteEletronicoTransporte
{
    /// <summary>
    /// Static holder for the extension method that maps the domain document's tax data onto the Imp
    /// builder.
    /// </summary>
    public static class ImpCteOsProjection
    {
        /// <summary>
        /// Builds the full Imp group for one document, assembling every sub-group first and
        /// combining them in one chain at the end, so configuracaoServidor is read only after all
        /// groups exist; nothing is written back to cte.
        /// </summary>
        public static Imp MorfarImpCteOs(this ConhecimentoTransporteEletronico cte, ConfiguracaoServidor configuracaoServidor)
        {
            // The ICMS variant is chosen by IcmsFactory from the situation code and the two flags;
            // every amount is read through To<T>() against an interface, and any value whose
            // interface lookup yields null is sent as zero, so a non-taxed variant still gets 0
            // for rate, base, value, reduction and credit.
            var icms = FluentFactory<IcmsFactory>.Init()
                .SetarCodigoSituacaoTributaria(cte.Imposto.CodigoSituacaoTributaria)
                .SetarIsSimplesNacional(cte.Imposto.Is<ImpostoSimplesNacional>())
                .SetarIsOutraUf(cte.Imposto.Is<ImpostoOutraUf>())
                .SetarPercentualIcms(cte.Imposto.To<IImpostoTributado>()?.PercentualIcms ?? decimal.Zero)
                .SetarBaseCalculoIcms(cte.Imposto.To<IImpostoTributado>()?.ValorBaseCalculoIcms ?? decimal.Zero)
                .SetarValorIcms(cte.Imposto.To<IImpostoTributado>()?.ValorIcms ?? decimal.Zero)
                .SetarPercentualReducaoBaseCalculo(cte.Imposto.To<IImpostoReducaoBaseCalculo>()?.PercentualReducaoBaseCalculoIcms ?? decimal.Zero)
                .SetarValorCredito(cte.Imposto.To<IValorCredito>()?.ValorCredito ?? decimal.Zero)
                .Criar();

            // Wraps the concrete ICMS variant in the ICMS container the Imp group expects.
            var ic1 = ICMS
                .Criar()
                .ComTipoIcms(icms);

            // The destination-state split group is built only when ImpostoPartilha passes
            // IsNotNull; otherwise null goes to ComICMSUFFim and that group is left out.
            var partilha =
                cte.ImpostoPartilha.IsNotNull() ?

                ICMSUFFim
                .Criar()
                .ComValorBaseCalculoUFFim(cte.ImpostoPartilha.ValorBaseCalculoUFFim)
                .ComPercentualFCPUFFim(cte.ImpostoPartilha.PercentualFundoCombatePobreza)
                .ComPercentualICMSUFFim(cte.ImpostoPartilha.PercentualIcmsInterno)
                .ComPercentualICMSInterestadual(cte.ImpostoPartilha.PercentualIcmsInterno)
                .ComValorFCPUFFim(cte.ImpostoPartilha.ValorFundoCombatePobreza)
                .ComValorICMSUFFim(cte.ImpostoPartilha.ValorIcmsUFFim)
                .ComValorICMSUFInicio(cte.ImpostoPartilha.ValorIcmsUFInicio)
                :
                null;

            // Federal retention amounts (PIS, COFINS, income tax, INSS, CSLL) are copied only when
            // the ImpostoFederal object exists; otherwise the group is null.
            var tribFed =
                cte.ConhecimentoTransporteEletronicoOutrosServicos.ImpostoFederal.IsNotNull() ?

                InfTribFed
                .Criar()
                .ComValorPis(cte.ConhecimentoTransporteEletronicoOutrosServicos.ImpostoFederal.ValorPis)
                .ComValorCofins(cte.ConhecimentoTransporteEletronicoOutrosServicos.ImpostoFederal.ValorCofins)
                .ComValorImpostoRenda(cte.ConhecimentoTransporteEletronicoOutrosServicos.ImpostoFederal.ValorIr)
                .ComValorInss(cte.ConhecimentoTransporteEletronicoOutrosServicos.ImpostoFederal.ValorInss)
                .ComValorCsll(cte.ConhecimentoTransporteEletronicoOutrosServicos.ImpostoFederal.ValorCsll)
                :
                null;


            // To<T>() yields the reform tax object seen as a deferral-capable tax, or null when
            // the lookup gives nothing; the comparison on the next line is then false and no group
            // is built.
            var impostoComDiferimento = cte.ImpostoReformaTributaria.To<IImpostoPercentualComDiferimento>();
            // State IBS deferral group: created only when the IBS deferral percentage is above
            // zero, e.g. 0 or null gives null, while 40 gives a group with percentage 40 and the
            // stored ValorDiferimentoIbs; the result is later passed to gIBSUF.
            var gDif = impostoComDiferimento?.PercentualDiferimentoIbs > decimal.Zero ? MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.Impostos.IbsCbs.gDif.Criar().ComPercentualDiferimento(cte.ImpostoReformaTributaria.To<IImpostoPercentualComDiferimento>()?.PercentualDiferimentoIbs ?? decimal.Zero).
                 ComValorDiferimento(cte.ImpostoReformaTributaria.To<IImpostoPercentualComDiferimento>()?.ValorDiferimentoIbs ?? decimal.Zero) : null;

            var impostoDiferimentoCalcReducao = cte.ImpostoReformaTributaria.To<IImpostoReducaoBaseCalculoIbsCbs>();
            // State IBS rate-reduction group: built only when the IBS reduction percentage is
            // above zero, carrying that percentage and the effective IBS rate; otherwise null
            // reaches gIBSUF.
            var gRed = impostoDiferimentoCalcReducao?.PercentualReducaoAliquotaIbs > decimal.Zero ?
                MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.Impostos.IbsCbs.gRed.Criar().ComPercentualReducaoAliquota(cte.ImpostoReformaTributaria.To<IImpostoReducaoBaseCalculoIbsCbs>()?.PercentualReducaoAliquotaIbs ?? decimal.Zero).
                ComPercentualAliquotaEfetiva(cte.ImpostoReformaTributaria.To<IImpostoReducaoBaseCalculoIbsCbs>()?.PercentualEfetivoIbs ?? decimal.Zero) : null;

            var iImpostoPercentualComDiferimento1 = cte.ImpostoReformaTributaria.To<IImpostoPercentualComDiferimento>();
            // Municipal IBS deferral group, built by the same rule as the state one but from the
            // municipal percentage and value; it is attached later to gIBSMun.
            var gDif_1 = iImpostoPercentualComDiferimento1?.PercentualDiferimentoIbsMunicipio > decimal.Zero ? gDif.Criar().ComPercentualDiferimento(cte.ImpostoReformaTributaria.To<IImpostoPercentualComDiferimento>()?.PercentualDiferimentoIbsMunicipio ?? decimal.Zero).
                 ComValorDiferimento(cte.ImpostoReformaTributaria.To<IImpostoPercentualComDiferimento>()?.ValorDiferimentoIbsMunicipio ?? decimal.Zero) : null;

            var impostoDiferimentoCalcReducao1 = cte.ImpostoReformaTributaria.To<IImpostoReducaoBaseCalculoIbsCbs>();
            // Municipal IBS rate-reduction group from the municipal reduction percentage and
            // effective rate, null unless that percentage is above zero.
            var gRed_1 = impostoDiferimentoCalcReducao1?.PercentualReducaoAliquotaIbsMunicipio > decimal.Zero ? gRed.Criar().
                ComPercentualReducaoAliquota(cte.ImpostoReformaTributaria.To<IImpostoReducaoBaseCalculoIbsCbs>()?.PercentualReducaoAliquotaIbsMunicipio ?? decimal.Zero).
                ComPercentualAliquotaEfetiva(cte.ImpostoReformaTributaria.To<IImpostoReducaoBaseCalculoIbsCbs>()?.PercentualEfetivoIbsMunicipio ?? decimal.Zero) : null;

            var imposto = cte.ImpostoReformaTributaria.To<IImpostoPercentualComDiferimento>();
            // CBS deferral group, using the same rule as the IBS deferral groups but with the CBS
            // fields; it feeds gCBS.
            var gDif_2 = imposto?.PercentualDiferimentoCbs > decimal.Zero ? gDif.Criar().ComPercentualDiferimento(cte.ImpostoReformaTributaria.To<IImpostoPercentualComDiferimento>()?.PercentualDiferimentoCbs ?? decimal.Zero).
                 ComValorDiferimento(cte.ImpostoReformaTributaria.To<IImpostoPercentualComDiferimento>()?.ValorDiferimentoCbs ?? decimal.Zero) : null;

            var impostoDiferimentoCalcReducao2 = cte.ImpostoReformaTributaria.To<IImpostoReducaoBaseCalculoIbsCbs>();
            // CBS rate-reduction group from the CBS reduction percentage and effective rate, null
            // unless that percentage is above zero.
            var gRed_2 = impostoDiferimentoCalcReducao2?.PercentualReducaoAliquotaCbs > decimal.Zero ? gRed.Criar().ComPercentualReducaoAliquota(cte.ImpostoReformaTributaria.To<IImpostoReducaoBaseCalculoIbsCbs>()?.PercentualReducaoAliquotaCbs ?? decimal.Zero).
                ComPercentualAliquotaEfetiva(cte.ImpostoReformaTributaria.To<IImpostoReducaoBaseCalculoIbsCbs>()?.PercentualEfetivoCbs ?? decimal.Zero) : null;

            // The regular-taxation group exists only when the tax object gives a non-null
            // PercentualRegular; the == true comparison turns a null from any step of the chain
            // into false, so a missing interface or a missing PercentualRegular both lead to null.
            var gTribRegular =
               cte.ImpostoReformaTributaria.To<IImpostoPercentualRegular>()?.PercentualRegular?.IsNotNull() == true ?

                MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.Impostos.IbsCbs.gTribRegular
                    .Criar()
                    .ComCodigoSituacaoTributariaRegular(cte.ImpostoReformaTributaria.To<IImpostoPercentualRegular>()?.PercentualRegular?.SituacaoTributariaRegular.Codigo ?? default)
                    .ComCodigoClassificacaoTributariargular(cte.ImpostoReformaTributaria.To<IImpostoPercentualRegular>()?.PercentualRegular?.ClassificacaoTributariaRegularIbsCbs.Codigo ?? default)
                    .ComPercentualAliquotaEfetivaRegularIbsUf(cte.ImpostoReformaTributaria.To<IImpostoPercentualRegular>()?.PercentualRegular?.AliquotaIbsUf ?? default)
                    .ComValorRegularIbsUf(cte.ImpostoReformaTributaria.To<IImpostoPercentualRegular>()?.ValorIbsRegular ?? default)
                    .ComPercentualAliquotaEfetivaRegularIbsMunicipio(cte.ImpostoReformaTributaria.To<IImpostoPercentualRegular>()?.PercentualRegular?.AliquotaIbsMunicipio ?? default)
                    .ComValorRegularIbsMunicipio(cte.ImpostoReformaTributaria.To<IImpostoPercentualRegular>()?.ValorIbsRegularMunicipio ?? default)
                    .ComPercentualAliquotaRegularCbs(cte.ImpostoReformaTributaria.To<IImpostoPercentualRegular>()?.PercentualRegular?.AliquotaCbs ?? default)
                    .ComValorRegularCbs(cte.ImpostoReformaTributaria.To<IImpostoPercentualRegular>()?.ValorCbsRegular ?? default) : null;

            // Presumed-credit group for IBS, built only when the IBS presumed-credit percentage is
            // above zero; code, value and suspensive-condition value come from the same tax object
            // and default to 0 when absent.
            var iImpostoPercentualCreditoPresumido2 = cte.ImpostoReformaTributaria.To<IImpostoPercentualCreditoPresumido>();
            var gIBSCredPres = iImpostoPercentualCreditoPresumido2?.PercentualCreditoPresumidoIbs > decimal.Zero ? MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.Impostos.IbsCbs.gIBSCredPres.Criar().ComCodigoCreditoPresumido(cte.ImpostoReformaTributaria.To<IImpostoPercentualCreditoPresumido>()?.CodigoCreditoPresumidoIbsCbs.Codigo ?? 0).
                ComPercentualCreditoPresumido(cte.ImpostoReformaTributaria.To<IImpostoPercentualCreditoPresumido>()?.PercentualCreditoPresumidoIbs ?? decimal.Zero).ComValorCreditoPresumido(cte.ImpostoReformaTributaria.To<IImpostoPercentualCreditoPresumido>()?.ValorCreditoPresumidoIbs ?? 0).ComValorCreditoPresumidoCondicaoSuspensiva(cte.ImpostoReformaTributaria.To<IImpostoPercentualCreditoPresumido>()?.ValorCreditoPresumidoIbsCondicaoSuspensiva ?? 0) : null;

            // Presumed-credit group for CBS, following the IBS rule but keyed on the CBS
            // percentage; both groups read their code from the same CodigoCreditoPresumidoIbsCbs.
            var iImpostoPercentualCreditoPresumido3 = cte.ImpostoReformaTributaria.To<IImpostoPercentualCreditoPresumido>();
            var gCBSCredPres = iImpostoPercentualCreditoPresumido3?.PercentualCreditoPresumidoCbs > decimal.Zero ? MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.Impostos.IbsCbs.gCBSCredPres.Criar().ComCodigoCreditoPresumido(cte.ImpostoReformaTributaria.To<IImpostoPercentualCreditoPresumido>()?.CodigoCreditoPresumidoIbsCbs.Codigo ?? 0).
                ComPercentualCreditoPresumido(cte.ImpostoReformaTributaria.To<IImpostoPercentualCreditoPresumido>()?.PercentualCreditoPresumidoCbs ?? decimal.Zero).ComValorCreditoPresumido(cte.ImpostoReformaTributaria.To<IImpostoPercentualCreditoPresumido>()?.ValorCreditoPresumidoCbs ?? 0).ComValorCreditoPresumidoCondicaoSuspensiva(cte.ImpostoReformaTributaria.To<IImpostoPercentualCreditoPresumido>()?.ValorCreditoPresumidoCbsCondicaoSuspensiva ?? 0) : null;


            // Government-purchase group, built only when VendaOrgaoGovernamental is true; it
            // repeats the state, municipal and CBS rates and values read from the taxed-reform
            // interface, with default when that interface lookup gives null.
            var gTribCompraGov =
                cte.ImpostoReformaTributaria.VendaOrgaoGovernamental ?

                MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.Impostos.IbsCbs.gTribCompraGov
                    .Criar()
                    .ComPercentualIbsUf(cte.ImpostoReformaTributaria.To<IImpostoTributadoReformaTributaria>()?.AliquotaIbs ?? default)
                    .ComValorIbsUf(cte.ImpostoReformaTributaria.To<IImpostoTributadoReformaTributaria>()?.ValorIbs ?? default)
                    .ComPercentualIbsMunicipio(cte.ImpostoReformaTributaria.To<IImpostoTributadoReformaTributaria>()?.AliquotaIbsMunicipio ?? default)
                    .ComValorIbsMunicipio(cte.ImpostoReformaTributaria.To<IImpostoTributadoReformaTributaria>()?.ValorIbsMunicipio ?? default)
                    .ComPercentualCbs(cte.ImpostoReformaTributaria.To<IImpostoTributadoReformaTributaria>()?.AliquotaCbs ?? default)
                    .ComValorCbs(cte.ImpostoReformaTributaria.To<IImpostoTributadoReformaTributaria>()?.ValorCbs ?? default)
                    : null;


            // The main gIBSCBS group is skipped, and null passed on, when the IBS/CBS situation
            // code equals 410; for any other code it combines the base value, the state, municipal
            // and CBS subgroups with their deferral and reduction groups, and all the optional
            // groups built above.
            var iBSCBS =
                !cte.ImpostoReformaTributaria.CodigoSituacaoTributariaIbsCbs.Equals(410) ?

                MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.Impostos.IbsCbs.gIBSCBS
                    .Criar()
                    .ComValorBaseCalculo(cte.ImpostoReformaTributaria.ValorBaseCalculo)
                    .ComgIBSUF(MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.Impostos.IbsCbs.gIBSUF.Criar().
                        ComPercentualIbsUf(cte.ImpostoReformaTributaria.To<IImpostoTributadoReformaTributaria>()?.AliquotaIbs ?? default)
                        .ComgDif(gDif)
                        .ComgRed(gRed)
                        .ComValorIbsUf(cte.ImpostoReformaTributaria.To<IImpostoTributadoReformaTributaria>()?.ValorIbsUf ?? default))
                    .ComgIBSMun(MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.Impostos.IbsCbs.gIBSMun.Criar().
                        ComPercentualIbsMunicipio(cte.ImpostoReformaTributaria.To<IImpostoTributadoReformaTributaria>()?.AliquotaIbsMunicipio ?? default)
                        .ComgDif(gDif_1)
                        .ComgRed(gRed_1)
                        .ComValorIbsMunicipio(cte.ImpostoReformaTributaria.To<IImpostoTributadoReformaTributaria>()?.ValorIbsMunicipio ?? default))
                    .ComValorIbs(cte.ImpostoReformaTributaria.To<IImpostoTributadoReformaTributaria>()?.ValorIbs ?? default)
                    .ComgCBS(MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.Impostos.IbsCbs.gCBS.Criar().
                        ComPercentualCbs(cte.ImpostoReformaTributaria.To<IImpostoTributadoReformaTributaria>()?.AliquotaCbs ?? default)
                        .ComgDif(gDif_2)
                        .ComgRed(gRed_2)
                        .ComValorCbs(cte.ImpostoReformaTributaria.To<IImpostoTributadoReformaTributaria>()?.ValorCbs ?? default))
                    .ComgTribRegular(gTribRegular)
                    .ComgIBSCredPres(gIBSCredPres)
                    .ComgCBSCredPres(gCBSCredPres)
                    .ComgTribCompraGov(gTribCompraGov)
                    : null;


            // The IBSCBS wrapper is always built and carries the situation code, the
            // classification code (0 when ClassificacaoTributaria is null) and the donation
            // indicator around the possibly null gIBSCBS.
            var ibsCbs = IBSCBS
                .Criar()
                .ComCodigoSituacaoTributaria(cte.ImpostoReformaTributaria.CodigoSituacaoTributariaIbsCbs)
                .ComCodigoClassificacaoFiscal(cte.ImpostoReformaTributaria.ClassificacaoTributaria?.Codigo??0)
                .ComIndicadorDeDoacao(cte.ImpostoReformaTributaria.IndicadorDeDoacao)
                .ComgIBSCBS(iBSCBS);

            // Final assembly: ICMS, total taxes, the additional tax notes (turned into null by
            // IsEmptyUseNull when empty), the split and the federal groups are always set, while
            // IBSCBS is set to null when the reform-fields flag is off.
            var imp = Imp
                .Criar()
                .ComICMS(ic1)
                .ComValorTotalTributos(cte.ValorTotalTributos)
                .ComInformacaoAdicionalFisco(cte.InformacoesAdicionaisInteresseFiscoImposto .IsEmptyUseNull())
                .ComICMSUFFim(partilha)
                .ComInformacoesTributacaoFederal(tribFed)
                .ComIBSCBS(!configuracaoServidor.NFe.GerarCamposReferenteReformaTributariaConsumo?null:ibsCbs);

            // The total document value is added, as the service amount, only when the same
            // reform-fields flag is on, so with the flag off the IBS/CBS data and this total are
            // both left out together.
            if(configuracaoServidor.NFe.GerarCamposReferenteReformaTributariaConsumo)
            {
                imp.ComValorTotalDfe(cte.ValorPrestacaoServico);
            }

            return imp;
        }
    }
}
