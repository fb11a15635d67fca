/*
 * Builds the IBS and CBS tax group of an electronic fiscal document for one item, working from the
 * item's reform-tax percentage object. Instanciar reads that object from Class and returns null
 * when there is none or when its group type is one of eleven excluded types. Otherwise it fills
 * one shared gIBSCBSFacadeFactory with the state IBS, municipal IBS, total IBS and CBS sub-groups,
 * and adds the regular-tax and government-purchase sub-groups when their conditions hold. It then
 * returns itself, and Obter asks the same factory for the finished facade, so Obter should follow
 * a non-null Instanciar.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos.Impostos.IbsCbs
{
    /// <summary>
    ///     Classe responsável por criar o grupo do DF-e de IBS e CBS
    /// </summary>
    public class gIBSCBSStrategy<TItem> : Strategy<TItem, IgIBSCBSFacade>
        where TItem : IItemDocumentoAuxiliar

    {
        /// <summary>
        /// Holds every value set during Instanciar so that Obter can later build the facade from
        /// them. It is created with the strategy, so each strategy instance has its own factory.
        /// </summary>
        private readonly gIBSCBSFacadeFactory _facadeFactory = new gIBSCBSFacadeFactory();

        /// <summary>
        /// The source object goes to the base Strategy, which exposes it as Class; Instanciar reads
        /// both the percentage object and the movement from it.
        /// </summary>
        public gIBSCBSStrategy(object @class) : base(@class)
        {
        }

        /// <summary>
        /// A null result means no IBS/CBS group is produced for this item; a non-null result is
        /// this instance, with its factory filled and ready for Obter.
        /// </summary>
        public override IStrategy<IgIBSCBSFacade> Instanciar()
        {
            // Every value used below comes from this percentage object, read through To<> casts
            // onto the interfaces it may implement.
            var percentualTributado = Class.PercentualReformaTributaria;

            // Without a percentage object there is nothing to report, so no group is built.
            if (HelperObject.IsNull(percentualTributado))
            {
                return null;
            }

            // These eleven group types produce no IBS/CBS group, so they are rejected before any
            // factory setter runs.
            if (percentualTributado is IGrupoIbsCbs010 ||
                percentualTributado is IGrupoIbsCbs011 ||
                percentualTributado is IGrupoIbsCbs221 ||
                percentualTributado is IGrupoIbsCbs400 ||
                percentualTributado is IGrupoIbsCbs410 ||
                percentualTributado is IGrupoIbsCbs620 ||
                percentualTributado is IGrupoIbsCbs800 ||
                percentualTributado is IGrupoIbsCbs810 ||
                percentualTributado is IGrupoIbsCbs811 ||
                percentualTributado is IGrupoIbsCbs820 ||
                percentualTributado is IGrupoIbsCbs830)
            {
                return null;
            }

            // The base is set only when it is positive; a missing interface or a zero base leaves
            // the factory's base untouched. For example, a base of 150.00 is passed on, while 0 is
            // skipped.
            if ((percentualTributado.To<IValorBaseCalculo>()?.ValorBaseCalculo ?? decimal.Zero) > decimal.Zero)
            {
                _facadeFactory.SetarValorBaseCalculo(percentualTributado.To<IValorBaseCalculo>()?.ValorBaseCalculo ?? decimal.Zero);
            }

            // State IBS group: the rate and value come from IPercentualTributado and fall back to
            // zero when To yields null. The deferral sub-group is built only for types 510 and
            // 515. The reduction sub-group is built for types 200 and 515, or when the movement is
            // an outgoing NF-e flagged as a government sale. A 515 item therefore carries both
            // deferral and reduction.
            _facadeFactory.SetarIgIBSUFFacade(
                FluentFactory<gIBSUFFacadeFactory>.Init()
                                             .SetarPercentualIbs(percentualTributado.To<IPercentualTributado>()?.AliquotaIbs ?? decimal.Zero)
                                             .SetargDifFacade(percentualTributado is
                                                      IGrupoIbsCbs510 ||
                                                      percentualTributado is IGrupoIbsCbs515
                                                          ? FluentFactory<gDifFacadeFactory>.Init()
                                                                                            .SetarPercentualDiferimento(percentualTributado.To<IPercentualComDiferimento>()?.PercentualDiferimentoIbs ?? decimal.Zero)
                                                                                            .SetarValorDiferimento(percentualTributado.To<IPercentualComDiferimento>()?.ValorDiferimentoIbs ?? decimal.Zero)
                                                                                            .Criar()
                                                          : null)
                                             .SetargRedFacade(
                                                 (percentualTributado is IGrupoIbsCbs200 || percentualTributado is IGrupoIbsCbs515) ||
                                                 Class.ObterMovimentacao()?.To<NotaFiscalEletronicaSaida>()?.VendaOrgaoGovernamental == true
                                                     ? FluentFactory<gRedFacadeFactory>.Init()
                                                                                       .SetarPercentualReducaoAliquota(percentualTributado.To<IPercentualReducaoAliquota>()?.PercentualReducaoAliquotaIbs ?? decimal.Zero)
                                                                                       .SetarPercentualEfetivo(percentualTributado.To<IPercentualReducaoAliquota>()?.PercentualEfetivoIbs ?? decimal.Zero)
                                                                                       .Criar()
                                                     : null)
                                             .SetarValorIbs(percentualTributado.To<IPercentualTributado>()?.ValorIbs ?? decimal.Zero)
                                             .Criar());
            // Municipal IBS group: it follows the same deferral and reduction rules as the state
            // group, but reads the municipal rate, value, deferral and reduction fields.
            _facadeFactory.SetarIgIBSMunFacade(
                FluentFactory<gIBSMunFacadeFactory>.Init()
                                                   .SetarPercentualIbs(percentualTributado.To<IPercentualIbsMunicipio>()?.AliquotaIbsMunicipio ?? decimal.Zero)
                                                   .SetargDifFacade(percentualTributado is
                                                            IGrupoIbsCbs510 ||
                                                            percentualTributado is IGrupoIbsCbs515
                                                                ? FluentFactory<gDifFacadeFactory>.Init()
                                                                                                  .SetarPercentualDiferimento(percentualTributado.To<IPercentualComDiferimento>()?.PercentualDiferimentoIbsMunicipio ?? decimal.Zero)
                                                                                                  .SetarValorDiferimento(percentualTributado.To<IPercentualComDiferimento>()?.ValorDiferimentoIbsMunicipio ?? decimal.Zero)
                                                                                                  .Criar()
                                                                : null)
                                                   .SetargRedFacade(
                                                    (percentualTributado is IGrupoIbsCbs200 || percentualTributado is IGrupoIbsCbs515) ||
                                                    Class.ObterMovimentacao()?.To<NotaFiscalEletronicaSaida>()?.VendaOrgaoGovernamental == true
                                                        ? FluentFactory<gRedFacadeFactory>.Init()
                                                                                          .SetarPercentualReducaoAliquota(percentualTributado.To<IPercentualReducaoAliquota>()?.PercentualReducaoAliquotaIbsMunicipio ?? decimal.Zero)
                                                                                          .SetarPercentualEfetivo(percentualTributado.To<IPercentualReducaoAliquota>()?.PercentualEfetivoIbsMunicipio ?? decimal.Zero)
                                                                                          .Criar()
                                                        : null)
                                                   .SetarValorIbs(percentualTributado.To<IPercentualIbsMunicipio>()?.ValorIbsMunicipio ?? decimal.Zero)
                                                   .Criar());

            // The total IBS is ValorIbs minus the presumed IBS credit, and the credit counts only
            // when the presumed-credit code is 4, 7 or 11. For example, with ValorIbs 100 and a
            // credit of 12, code 7 gives 88 while code 5 gives 100. When
            // IPercentualCreditoPresumido is not implemented, no credit is subtracted.
            _facadeFactory
               .SetarValorTotalIbs(
                    (percentualTributado.To<IPercentualTributado>()?.ValorIbs ?? decimal.Zero) -
                    (percentualTributado.To<IPercentualCreditoPresumido>()?.CodigoCreditoPresumidoIbsCbs.Codigo.Equals(4) == true ||
                     percentualTributado.To<IPercentualCreditoPresumido>()?.CodigoCreditoPresumidoIbsCbs.Codigo.Equals(7) == true ||
                     percentualTributado.To<IPercentualCreditoPresumido>()?.CodigoCreditoPresumidoIbsCbs.Codigo.Equals(11) == true
                         ? percentualTributado.To<IPercentualCreditoPresumido>()?.ValorCreditoPresumidoIbs ?? decimal.Zero
                         : decimal.Zero));
            // CBS group: it uses the same deferral and reduction rules with the CBS fields. The
            // incentive-area sub-group is added only when GerarGrupoOperacoesAreasIncentivadas is
            // true. Its effective value is that group's PercentualBaseCalculo times
            // PercentualEfetivoSemReducao divided by 100. For example, 1000 and 9.25 give 1000 ×
            // 0.0925 = 92.5. The tipo de aplicação enum is sent as its integer value.
            _facadeFactory.SetarIgCBSFacade(
                FluentFactory<gCBSFacadeFactory>.Init()
                                                .SetarPercentualCbs(percentualTributado.To<IPercentualTributado>()?.AliquotaCbs ?? decimal.Zero)
                                                .SetargDifFacade(percentualTributado is IGrupoIbsCbs510 || percentualTributado is IGrupoIbsCbs515
                                                     ? FluentFactory<gDifFacadeFactory>.Init()
                                                                                       .SetarPercentualDiferimento(percentualTributado.To<IPercentualComDiferimento>()?.PercentualDiferimentoCbs ?? decimal.Zero)
                                                                                       .SetarValorDiferimento(percentualTributado.To<IPercentualComDiferimento>()?.ValorDiferimentoCbs ?? decimal.Zero)
                                                                                       .Criar()
                                                     : null)
                                                .SetargRedFacade(
                                                    (percentualTributado is IGrupoIbsCbs200 || percentualTributado is IGrupoIbsCbs515) ||
                                                    Class.ObterMovimentacao()?.To<NotaFiscalEletronicaSaida>()?.VendaOrgaoGovernamental == true
                                                        ? FluentFactory<gRedFacadeFactory>.Init()
                                                                                          .SetarPercentualReducaoAliquota(percentualTributado.To<IPercentualReducaoAliquota>()?.PercentualReducaoAliquotaCbs ?? decimal.Zero)
                                                                                          .SetarPercentualEfetivo(percentualTributado.To<IPercentualReducaoAliquota>()?.PercentualEfetivoCbs ?? decimal.Zero)
                                                                                          .Criar()
                                                        : null)
                                                .SetargALCZFMCBSFacade(
                                                    percentualTributado.GerarGrupoOperacoesAreasIncentivadas
                                                        ? FluentFactory<gALCZFMCBSFacadeFactory>.Init()
                                                                                                .SetarTipoAplicacaoAliquota((int)percentualTributado.GrupoOperacoesAreasIncentivadas.TipoAplicacaoAliquotaZonaFranca)
                                                                                                .SetarNumeroProcessoSuframa(percentualTributado.GrupoOperacoesAreasIncentivadas.NumeroProcessoSuframa)
                                                                                                .SetarPercentualAliquotaEfetiva(percentualTributado.GrupoOperacoesAreasIncentivadas.PercentualEfetivoSemReducao)
                                                                                                .SetarValorEfetivo(
                                                                                                     (percentualTributado.GrupoOperacoesAreasIncentivadas.To<IPercentualTributado>()?.PercentualBaseCalculo ?? decimal.Zero) *
                                                                                                     (percentualTributado.GrupoOperacoesAreasIncentivadas.PercentualEfetivoSemReducao / 100))
                                                                                                .Criar()
                                                        : null)
                                                .SetarValorCbs(percentualTributado.To<IPercentualTributado>()?.ValorCbs ?? decimal.Zero)
                                                .Criar());
            // The classification is looked up by both the situação tributária code and the
            // classification code. The regular-tax sub-group is added only when that
            // classification marks regular percentages as visible. Both codes must therefore be
            // present on the percentage object.
            if (new ClassificacaoTributariaIbsCbsValueObjectRepository().ObterClassificacao(percentualTributado.SituacaoTributaria.Codigo, percentualTributado.ClassificacaoTributariaIbsCbs.Codigo).ObterPercentuaisRegularesVisivel)
            {
                // The two code setters use To<IPercentualRegular>() without null propagation. They
                // need the object to implement IPercentualRegular and to have a non-null
                // PercentualRegular. The rates and values that follow fall back to zero.
                _facadeFactory.SetarIgTribRegularFacade(
                    FluentFactory<gTribRegularFacadeFactory>.Init()
                                                            .SetarCodigoClassificacaoTributaria(percentualTributado.To<IPercentualRegular>().PercentualRegular.ClassificacaoTributariaRegularIbsCbs.Codigo)
                                                            .SetarCodigoSituacaoTributaria(percentualTributado.To<IPercentualRegular>().PercentualRegular.SituacaoTributariaRegular.Codigo)
                                                            .SetarPercentualIbsUf(percentualTributado.To<IPercentualRegular>()?.PercentualRegular?.AliquotaIbsUf ?? decimal.Zero)
                                                            .SetarValorIbsUf(percentualTributado.To<IPercentualRegular>()?.ValorIbsRegular ?? decimal.Zero)
                                                            .SetarPercentualIbsMunicipio(percentualTributado.To<IPercentualRegular>()?.PercentualRegular?.AliquotaIbsMunicipio ?? decimal.Zero)
                                                            .SetarValorIbsMunicipio(percentualTributado.To<IPercentualRegular>()?.ValorIbsRegularMunicipio ?? decimal.Zero)
                                                            .SetarPercentualCbs(percentualTributado.To<IPercentualRegular>()?.PercentualRegular?.AliquotaCbs ?? decimal.Zero)
                                                            .SetarValorCbs(percentualTributado.To<IPercentualRegular>()?.ValorCbsRegular ?? decimal.Zero)
                                                            .Criar());
            }

            // Government purchases get an extra sub-group. It repeats the same state IBS,
            // municipal IBS and CBS rates and values already used in the main groups, so it is set
            // only for outgoing NF-e movements with VendaOrgaoGovernamental set.
            if (Class.ObterMovimentacao()?.To<NotaFiscalEletronicaSaida>()?.VendaOrgaoGovernamental == true)
            {
                _facadeFactory.SetarIgTribCompraGovFacade(
                    FluentFactory<gTribCompraGovFacadeFactory>.Init()
                                                              .SetarPercentualIbsCompetenciaEstado(percentualTributado.To<IPercentualTributado>()?.AliquotaIbs ?? decimal.Zero)
                                                              .SetarValorIbsUfCalculado(percentualTributado.To<IPercentualTributado>()?.ValorIbs ?? decimal.Zero)
                                                              .SetarPercentualIbsCompetenciaMunicipio(percentualTributado.To<IPercentualIbsMunicipio>()?.AliquotaIbsMunicipio ?? decimal.Zero)
                                                              .SetarValorIbsCompetenciaMunicipio(percentualTributado.To<IPercentualIbsMunicipio>()?.ValorIbsMunicipio ?? decimal.Zero)
                                                              .SetarPercentualCbs(percentualTributado.To<IPercentualTributado>()?.AliquotaCbs ?? decimal.Zero)
                                                              .SetarValorCbs(percentualTributado.To<IPercentualTributado>()?.ValorCbs ?? decimal.Zero)
                                                              .Criar());
            }

            // Criar is called here and its result is discarded; Obter calls Criar again on the
            // same factory to return the facade.
            _facadeFactory.Criar();
            // Returning this tells the caller that a group exists and that Obter can now be
            // called.
            return this;
        }

        /// <summary>
        /// Builds the facade from whatever the factory holds at call time. Calling it after a null
        /// Instanciar, or before Instanciar, would read a factory that was never filled.
        /// </summary>
        public override IgIBSCBSFacade Obter()
        {
            return _facadeFactory.Criar();
        }
    }
}
