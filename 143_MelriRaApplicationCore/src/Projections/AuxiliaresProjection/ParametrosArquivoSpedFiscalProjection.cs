/*
 * Converts SPED Fiscal file-generation parameters in both directions between the
 * ParametrosArquivoSpedFiscal entity and GeradorArquivoSpedFiscalDto. ProjectedAsDto copies each
 * setting into the DTO. It turns Id and ContabilistaReferencia into text that is empty when
 * default, and CodigoReceita into text that is empty when null. For a missing entity it returns a
 * GeradorArquivoSpedFiscalDtoNull. Morfar rebuilds the entity through
 * ParametrosArquivoSpedFiscalFactory and treats that null-object DTO as no entity at all. The
 * owning company reference comes from the caller because the DTO carries none.
 */
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosFiscais;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
    /// <summary>
    /// Holds only extension methods, so callers write entity.ProjectedAsDto() and
    /// dto.Morfar(empresa) without naming this class.
    /// </summary>
    public static class ParametrosArquivoSpedFiscalProjection
    {
        /// <summary>
        /// A non-null entity yields a populated DTO and a null one yields a
        /// GeradorArquivoSpedFiscalDtoNull, so this method never returns null. Morfar recognises
        /// that subtype and turns it back into null.
        /// </summary>
        public static GeradorArquivoSpedFiscalDto ProjectedAsDto(this ParametrosArquivoSpedFiscal obj)
        {
            // Most members are copied unchanged. Only the identifier, the revenue code and the
            // accountant reference pass through string helpers, so the DTO receives text for those
            // three.
            if (obj != null)
                return new GeradorArquivoSpedFiscalDto
                           {
                               Id = obj.Id.ToStringEmptyWhenDefault(),
                               FinalidadeArquivoSpedFiscal = obj.FinalidadeSpedFiscal,
                               PerfilArquivoSpedFiscal = obj.PerfilSpedFiscal,
                               ModalidadeSpedFiscal = obj.ModalidadeSpedFiscal,
                               AtividadeSpedFiscal = obj.AtividadePreponderanteSpedFiscal,
                               EscriturarBlocoC = obj.EscriturarBlocoC,
                               EscriturarBlocoD = obj.EscriturarBlocoD,
                               EscriturarBlocoE = obj.EscriturarBlocoE,
                               EscriturarBlocoG = obj.EscriturarBlocoG,
                               CodigoReceita = obj.CodigoReceita.ToStringEmptyWhenNull(),
                               EscriturarBloco1 = obj.EscriturarBloco1,
                               RegistroC100C170 = obj.RegistroC100eC170,
                               EscriturarRegistroC176 = obj.EscriturarRegistroC176,
                               EscriturarBlocoH = obj.EscriturarBlocoH,
                               MotivoInventarioSpedFiscal = obj.MotivoInventarioSpedFiscal,
                               ContribuinteIpi = obj.ContribuinteIpi,
                               ValorEscriturarInventario = obj.ValorEscriturarInventario,
                               ZerarValoresIcmsEntradas = obj.ZerarValoresIcmsEntradas,
                               EscriturarRegistro1400 = obj.EscriturarRegistro1400,
                               EscriturarRegistro0221 = obj.EscriturarRegistro0221,
                               EscriturarRegistro1900 = obj.EscriturarRegistro1900,
                               IndicadorOutraOperacaoIcmsRegistro1900 = obj.IndicadorOutraOperacaoIcmsRegistro1900,
                               DescricaoComplementarOutraOperacaoIcmsRegistro1900 = obj.DescricaoComplementarOutraOperacaoIcmsRegistro1900,
                               CodigoAjustaSubApuracaoCreditoRegistro1921 = obj.CodigoAjustaSubApuracaoCreditoRegistro1921,
                               CodigoAjustaSubApuracaoDebitoRegistro1921 = obj.CodigoAjustaSubApuracaoDebitoRegistro1921,
                               ClassificacaoContribuintesIPISpedFiscal = obj.ClassificacaoContribuintesIPISpedFiscal,
                               IndicadorTipoLayoutAdotadoBlocoK = obj.IndicadorTipoLayoutAdotadoBlocoK,
                               ValorSaldoCredorAnterior = obj.ValorSaldoCredorAnterior,
                               EscriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteSituacaoTributaria =
                                   obj.EscriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteTributado,
                               EscriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteTributado =
                                   obj.EscriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteTributado,
                               EscriturarIcmsStNotaEmissaoPropria = obj.EscriturarIcmsStNotaEmissaoPropria,
                               CstCsosnNaoEscriturarIcms = obj.CstCsosnNaoEscriturarIcms,
                               ContabilistaReferencia = obj.ContabilistaReferencia.ToStringEmptyWhenDefault(),
                               EscriturarRegistroC130 = obj.EscriturarRegistroC130
                           };
            // Null-object result for a missing entity. It is a GeradorArquivoSpedFiscalDto
            // subtype, so it fits the declared return type.
            return new GeradorArquivoSpedFiscalDtoNull();
        }

        /// <summary>
        /// empresaReferencia comes from the caller because ProjectedAsDto puts no company into the
        /// DTO. The string Id, which may be empty for a default identifier, is handed to the
        /// factory as it is.
        /// </summary>
        public static ParametrosArquivoSpedFiscal Morfar(this GeradorArquivoSpedFiscalDto dto, string empresaReferencia)
        {
            // A GeradorArquivoSpedFiscalDtoNull, like the one ProjectedAsDto returns for a null
            // entity, becomes null here, which closes the entity-to-DTO-to-entity round trip for
            // the missing case.
            if (dto.Is<GeradorArquivoSpedFiscalDtoNull>())
                return null;

            // Each Setar call passes one DTO value into the factory chain, and Criar must stay
            // last because it yields the ParametrosArquivoSpedFiscal. Values go in as received, so
            // an empty CodigoReceita or ContabilistaReferencia produced by ProjectedAsDto reaches
            // the factory as an empty string rather than null.
            return FluentFactory<ParametrosArquivoSpedFiscalFactory>.Init()
                .SetarId(dto.Id)
                .SetarEmpresaReferencia(empresaReferencia)
                .SetarValorEscriturarInventario(dto.ValorEscriturarInventario)
                .SetarFinalidadeSpedFiscal(dto.FinalidadeArquivoSpedFiscal)
                .SetarPerfilSpedFiscal(dto.PerfilArquivoSpedFiscal)
                .SetarModalidadeSpedFiscal(dto.ModalidadeSpedFiscal)
                .SetarAtividadePreponderanteSpedFiscal(dto.AtividadeSpedFiscal)
                .SetarEscriturarBlocoC(dto.EscriturarBlocoC)
                .SetarEscriturarBlocoD(dto.EscriturarBlocoD)
                .SetarEscriturarBlocoE(dto.EscriturarBlocoE)
                .SetarEscriturarBlocoG(dto.EscriturarBlocoG)
                .SetarCodigoReceita(dto.CodigoReceita)
                .SetarEscriturarBloco1(dto.EscriturarBloco1)
                .SetarRegistroC100eC170(dto.RegistroC100C170)
                .SetarEscriturarRegistroC176(dto.EscriturarRegistroC176)
                .SetarEscriturarBlocoH(dto.EscriturarBlocoH)
                .SetarMotivoInventarioSpedFiscal(dto.MotivoInventarioSpedFiscal)
                .SetarContribuinteIpi(dto.ContribuinteIpi)
                .SetarZerarValoresIcmsEntradas(dto.ZerarValoresIcmsEntradas)
                .SetarEscriturarRegistro1400(dto.EscriturarRegistro1400)
                .SetarEscriturarRegistro0221(dto.EscriturarRegistro0221)
                .SetarEscriturarRegistro1900(dto.EscriturarRegistro1900)
                .SetarIndicadorOutraOperacaoICMS(dto.IndicadorOutraOperacaoIcmsRegistro1900)
                .SetarDescricaoComplementarOutraOperacaoIcmsRegistro1900(dto.DescricaoComplementarOutraOperacaoIcmsRegistro1900)
                .SetarCodigoAjustaSubApuracaoCreditoRegistro1921(dto.CodigoAjustaSubApuracaoCreditoRegistro1921)
                .SetarCodigoAjustaSubApuracaoDebitoRegistro1921(dto.CodigoAjustaSubApuracaoDebitoRegistro1921)
                .SetarClassificacaoContribuintesIPISpedFiscal(dto.ClassificacaoContribuintesIPISpedFiscal)
                .SetarIndicadorTipoLayoutAdotadoBlocoK(dto.IndicadorTipoLayoutAdotadoBlocoK)
                .SetarValorSaldoCredorAnterior(dto.ValorSaldoCredorAnterior)
                .SetarEscriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteSituacaoTributaria(dto.EscriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteSituacaoTributaria)
                .SetarEscriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteTributado(dto.EscriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteTributado)
                .SetarEscriturarIcmsStNotaEmissaoPropria(dto.EscriturarIcmsStNotaEmissaoPropria)
                .SetarCstCsosnNaoEscriturarIcms(dto.CstCsosnNaoEscriturarIcms)
                .SetarContabilistaReferencia(dto.ContabilistaReferencia)
                .SetarEscriturarRegistroC130(dto.EscriturarRegistroC130)
                .Criar();
        }
    }
}
