/*
 * Turns the IBS/CBS tax group of an imported NF-e item into a typed-in reform-tax percentage for a
 * given fiscal operation. It first resolves three lookups through value-object repositories: the
 * item's tax classification, the regular-taxation classification and the presumed-credit code. It
 * then feeds these, together with each rate, reduction, deferral, ad rem rate and amount read from
 * the XML subgroups, into one fluent factory chain. A missing subgroup yields zero for numbers and
 * null for the optional nested objects, so a sparse XML still produces a complete object.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.UB;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ImportacoesXmlNFe
{
    public static class PercentualReformaTributariaProjection
    {
        /// <summary>
        /// operacaoFiscal must be non-null because its Id is read unconditionally; only that Id, as
        /// a string, reaches the result.
        /// </summary>
        public static IPercentualReformaTributariaDigitado Morfar(this IBSCBS ibsCbs, OperacaoFiscal operacaoFiscal)
        {
            // A missing IBS/CBS group means the item has no reform-tax data, so callers receive
            // null instead of an object.
            if (ibsCbs.IsNull())
                return null;

            var codigoSituacaoTributaria = ibsCbs.CST;

            var repositorioClassificacao = new ClassificacaoTributariaIbsCbsValueObjectRepository();
            
            // The lookup key is the pair CST plus cClassTrib, and whatever the repository returns
            // for that pair is handed to the factory as is.
            var classificacaoTributaria = repositorioClassificacao.ObterClassificacao(ibsCbs.CST, ibsCbs.cClassTrib);

            Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs.ClassificacaoTributariaIbsCbs classificacaoTributariaRegular = null;

            // The null-conditional chain collapses to false when either gIBSCBS or gTribRegular is
            // absent, so the regular classification is looked up only for notes that carry regular
            // taxation.
            if (ibsCbs.gIBSCBS?.gTribRegular?.IsNotNull() ?? false)
                classificacaoTributariaRegular = repositorioClassificacao.ObterClassificacao(ibsCbs.gIBSCBS.gTribRegular.CSTReg, ibsCbs.gIBSCBS.gTribRegular.cClassTribReg);

            CodigoCreditoPresumidoIbsCbs codigoCreditoPresumido = null;

            var repositorioCredito = new CodigoCreditoPresumidoIbsCbsValueObjectRepository();

            // Presence is tested on the IBS presumed-credit subgroup while cCredPres is read from
            // its parent group; with only the CBS subgroup present, codigoCreditoPresumido stays
            // null and the factory receives an empty code instead.
            if (ibsCbs.gCredPresOper?.gIBSCredPres?.IsNotNull() ?? false)
                codigoCreditoPresumido = repositorioCredito.ObterCodigoCreditoPresumidoIbsCbs(ibsCbs.gCredPresOper.cCredPres);

            // Each numeric setter falls back to 0m when its subgroup is missing; for example, a
            // note with gCBS but no gIBSUF gets IBS rate and value 0 while the CBS figures come
            // through. The regular-taxation and incentivised-area objects are built only when
            // their groups exist and are null otherwise. The area type is a direct cast of
            // tpALCZFMCBS to TipoAplicacaoAliquotaZonaFranca, so the XML value must match the
            // enum's numbering.
            var percentual = FluentFactory<PercentualReformaTributariaDigitadoFactory>.Init()
                .SetarCodigoSituacaoTributaria(codigoSituacaoTributaria)
                .SetarOperacaoFiscalReferencia(operacaoFiscal.Id.ToString())
                .SetarClassificaoTributaria(classificacaoTributaria)
                .SetarCodigoCreditoPresumido(codigoCreditoPresumido ?? new CodigoCreditoPresumidoIbsCbs())
                .SetarAliquotaIbs(ibsCbs.gIBSCBS?.gIBSUF?.pIBSUF ?? 0m)
                .SetarAliquotaCbs(ibsCbs.gIBSCBS?.gCBS?.pCBS ?? 0m)
                .SetarPercentualReducaoAliquotaIbs(ibsCbs.gIBSCBS?.gIBSUF?.gRed?.pRedAliq ?? 0m)
                .SetarPercentualReducaoAliquotaCbs(ibsCbs.gIBSCBS?.gCBS?.gRed?.pRedAliq ?? 0m)
                .SetarPercentualDiferimentoIbs(ibsCbs.gIBSCBS?.gIBSUF?.gDif?.pDif ?? 0m)
                .SetarPercentualDiferimentoCbs(ibsCbs.gIBSCBS?.gCBS?.gDif?.pDif ?? 0m)
                .SetarAliquotaAdRemIbs(ibsCbs.gIBSCBSMono?.gMonoPadrao?.adRemIBS ?? 0m)
                .SetarAliquotaAdRemCbs(ibsCbs.gIBSCBSMono?.gMonoPadrao?.adRemCBS ?? 0m)
                .SetarAliquotaAdRemSujeitoRetencaoIbs(ibsCbs.gIBSCBSMono?.gMonoReten?.adRemIBSReten ?? 0m)
                .SetarAliquotaAdRemSujeitoRetencaoCbs(ibsCbs.gIBSCBSMono?.gMonoReten?.adRemCBSReten ?? 0m)
                .SetarAliquotaAdRemIbsRetidoAnteriormente(ibsCbs.gIBSCBSMono?.gMonoRet?.adRemIBSRet ?? 0m)
                .SetarAliquotaAdRemCbsRetidoAnteriormente(ibsCbs.gIBSCBSMono?.gMonoRet?.adRemCBSRet ?? 0m)
                .SetarPercentualDiferimentoImpostoMonofasicoIbs(ibsCbs.gIBSCBSMono?.gMonoDif?.pDifIBS ?? 0m)
                .SetarPercentualDiferimentoImpostoMonofasicoCbs(ibsCbs.gIBSCBSMono?.gMonoDif?.pDifCBS ?? 0m)
                .SetarPercentualCreditoPresumidoCbs(ibsCbs.gCredPresOper?.gCBSCredPres?.pCredPres ?? 0m)
                .SetarPercentualCreditoPresumidoIbs(ibsCbs.gCredPresOper?.gIBSCredPres?.pCredPres ?? 0m)
                .SetarPercentualRegular(ibsCbs.gIBSCBS?.gTribRegular?.IsNotNull() ?? false ? 
                    PercentualRegular.Criar()
                    .ComSituacaoTributariaRegular(ibsCbs.gIBSCBS.gTribRegular.CSTReg)
                    .ComClassificacaoTributariaRegularIbsCbs(classificacaoTributariaRegular)
                    .ComAliquotaCbs(ibsCbs.gIBSCBS.gTribRegular.pAliqEfetRegCBS)
                    .ComAliquotaIbsUf(ibsCbs.gIBSCBS.gTribRegular.pAliqEfetRegIBSUF)
                    .ComAliquotaIbsMunicipio(ibsCbs.gIBSCBS.gTribRegular.pAliqEfetRegIBSMun)
                    : null)
                .SetarAliquotaIbsMunicipio(ibsCbs.gIBSCBS?.gIBSMun?.pIBSMun ?? 0m)
                .SetarPercentualDiferimentoIbsMunicipio(ibsCbs.gIBSCBS?.gIBSMun?.gDif?.pDif ?? 0m)
                .SetarPercentualReducaoAliquotaIbsMunicipio(ibsCbs.gIBSCBS?.gIBSMun?.gRed?.pRedAliq ?? 0m)
                .SetarValorBaseCalculo(ibsCbs.gIBSCBS?.vBC ?? 0m)
                .SetarValorIbs(ibsCbs.gIBSCBS?.gIBSUF?.vIBSUF ?? 0m)
                .SetarValorIbsMunicipio(ibsCbs.gIBSCBS?.gIBSMun?.vIBSMun ?? 0m)
                .SetarValorCbs(ibsCbs.gIBSCBS?.gCBS?.vCBS ?? 0m)
                .SetarValorCreditoPresumidoIbs(ibsCbs.gCredPresOper?.gIBSCredPres?.vCredPres ?? 0m)
                .SetarValorCreditoPresumidoCbs(ibsCbs.gCredPresOper?.gCBSCredPres?.vCredPres ?? 0m)
                .SetarValorDiferimentoIbs(ibsCbs.gIBSCBS?.gIBSUF?.gDif?.vDif ?? 0m)
                .SetarValorDiferimentoIbsMunicipio(ibsCbs.gIBSCBS?.gIBSMun?.gDif?.vDif ?? 0m)
                .SetarValorDiferimentoCbs(ibsCbs.gIBSCBS?.gCBS?.gDif?.vDif ?? 0m)
                .SetarIndicadorDeDoacao(ibsCbs.IndicadorDeDoacao)
                .SetarValorIbsASerEstornado(ibsCbs.gEstornoCred?.vIBSEstCred ?? 0m)
                .SetarValorCbsASerEstornado(ibsCbs.gEstornoCred?.vCBSEstCred ?? 0m)
                .SetarGrupoOperacoesAreasIncentivadas(ibsCbs.gIBSCBS?.gCBS?.gALCZFMCBS?.IsNotNull() ?? false ? 
                GrupoOperacoesAreasIncentivadas.Criar()
                    .ComTipoAplicacaoAliquotaZonaFranca((TipoAplicacaoAliquotaZonaFranca)ibsCbs.gIBSCBS.gCBS.gALCZFMCBS.tpALCZFMCBS)
                    .ComNumeroProcessoSuframa(ibsCbs.gIBSCBS.gCBS.gALCZFMCBS.nProcSuframa)
                    .ComPercentualEfetivoSemReducao(ibsCbs.gIBSCBS.gCBS.gALCZFMCBS.pAliqEfetRegCBS)
                    : null)
                .Criar();

            return percentual;
        }
    }
}
