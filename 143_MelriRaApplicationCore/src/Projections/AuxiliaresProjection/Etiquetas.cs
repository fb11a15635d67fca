/*
 * Converts label configurations and their label dimensions between domain aggregates and DTOs,
 * with a regular DTO form and a mobile form. The ProjectedAs methods turn a null aggregate into
 * the matching Null-object DTO, and collection projections turn an empty input into an empty list
 * typed by the Null DTO. The Morfar methods go the other way: each DTO is rebuilt through a fluent
 * factory, and a Null-object DTO becomes a null aggregate. Nested parts (page, label, fields) are
 * converted by their own ProjectedAs or Morfar extensions, so both directions run recursively
 * through the graph.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Etiquetas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
    public static class EtiquetaConfiguracaoProjection
    {
        public static EtiquetaConfiguracaoDto ProjectedAsDto(this EtiquetaConfiguracao etiquetaConfiguracao)
        {
            if (etiquetaConfiguracao != null)
            {
                // The initializer fills only the configuration-specific fields, then the DTO is
                // passed with the aggregate to a further ProjectedAsDto call. That call's result
                // is cast with as, so if it returns an object of another type this method yields
                // null rather than throwing.
                return new EtiquetaConfiguracaoDto
                {
                    CodigoOrigemDado = etiquetaConfiguracao.OrigemDados.Codigo,
                    Descricao = etiquetaConfiguracao.Descricao.ToStringEmptyWhenNull(),
                    Pagina = etiquetaConfiguracao.Pagina.ProjectedAsDto(),
                    Etiqueta = etiquetaConfiguracao.Etiqueta.ProjectedAsDto(),
                    Campos = etiquetaConfiguracao.Campos.ProjectedAsCollectionDto()
                }.ProjectedAsDto(etiquetaConfiguracao) as EtiquetaConfiguracaoDto;
            }

            return new EtiquetaConfiguracaoDtoNull();
        }

        public static IEnumerable<EtiquetaConfiguracaoDto> ProjectedAsCollectionDto(this IEnumerable<EtiquetaConfiguracao> etiquetaConfiguracoes)
        {
            // Only the result of this helper is checked with Any, so the caller's sequence is
            // enumerated once here.
            var col = etiquetaConfiguracoes.ToListEmptyWhenNull();

            if (col.Any())
                return col.Select(ProjectedAsDto);

            // Returning a List of the Null DTO type compiles through IEnumerable covariance, so
            // EtiquetaConfiguracaoDtoNull must derive from EtiquetaConfiguracaoDto.
            return new List<EtiquetaConfiguracaoDtoNull>();
        }

        /// <summary>
        /// The company reference comes from the caller because this DTO carries none. Nested
        /// Campos, Etiqueta and Pagina are converted before the factory receives them, so a nested
        /// Null DTO reaches the factory as null, as Etiqueta's Morfar shows.
        /// </summary>
        public static EtiquetaConfiguracao Morfar(this EtiquetaConfiguracaoDto etiquetaConfiguracao, string empresaReferencia)
        {
            if (!etiquetaConfiguracao.Is<EtiquetaConfiguracaoDtoNull>())
                return FluentFactory<EtiquetaConfiguracaoFactory>.Init()
                                                                         .SetarId(etiquetaConfiguracao.Id)
                                                                         .SetarVersao(etiquetaConfiguracao.Versao)
                                                                         .SetarAtivo(etiquetaConfiguracao.Ativo)
                                                                         .SetarEmpresaReferencia(empresaReferencia)
                                                                         .SetarCodigoOrigemDado(etiquetaConfiguracao.CodigoOrigemDado)
                                                                         .SetarDescricao(etiquetaConfiguracao.Descricao)
                                                                         .AdicionarCampos(etiquetaConfiguracao.Campos.MorfarCollection())
                                                                         .SetarEtiqueta(etiquetaConfiguracao.Etiqueta.Morfar())
                                                                         .SetarPagina(etiquetaConfiguracao.Pagina.Morfar())
                                                                         .SetarId(etiquetaConfiguracao.Id)
                                                                         .SetarAtivo(etiquetaConfiguracao.Ativo)
                                                                         .SetarVersao(etiquetaConfiguracao.Versao)
                                                                         .Criar();
            // A Null-object DTO maps back to a null aggregate, not to an empty one.
            return null;
        }

        public static EtiquetaConfiguracaoMobileDto ProjectedAsMobileDto(this EtiquetaConfiguracao etiquetaConfiguracao)
        {
            if (etiquetaConfiguracao != null)
            {
                // Unlike the regular DTO, the mobile form also carries the company reference,
                // converted with ToStringEmptyWhenDefault. Its nested parts use the mobile
                // projections. The same as cast as above applies to the final result.
                return new EtiquetaConfiguracaoMobileDto
                {
                    EmpresaReferencia = etiquetaConfiguracao.EmpresaReferencia.ToStringEmptyWhenDefault(),
                    CodigoOrigemDado = etiquetaConfiguracao.OrigemDados.Codigo,
                    Descricao = etiquetaConfiguracao.Descricao.ToStringEmptyWhenNull(),
                    Pagina = etiquetaConfiguracao.Pagina.ProjectedAsMobileDto(),
                    Etiqueta = etiquetaConfiguracao.Etiqueta.ProjectedAsMobileDto(),
                    Campos = etiquetaConfiguracao.Campos.ProjectedAsCollectionMobileDto()
                }.ProjectedAsDto(etiquetaConfiguracao) as EtiquetaConfiguracaoMobileDto;
            }

            return new EtiquetaConfiguracaoMobileDtoNull();
        }

        public static IEnumerable<EtiquetaConfiguracaoMobileDto> ProjectedAsCollectionMobileDto(this IEnumerable<EtiquetaConfiguracao> etiquetaConfiguracoes)
        {
            // Mirrors the regular collection projection: items are projected lazily, and an empty
            // input gives an empty list typed by the mobile Null DTO.
            var col = etiquetaConfiguracoes.ToListEmptyWhenNull();

            if (col.Any())
                return col.Select(ProjectedAsMobileDto);

            return new List<EtiquetaConfiguracaoMobileDtoNull>();
        }

        /// <summary>
        /// The company reference still comes from the parameter, even though the mobile DTO has an
        /// EmpresaReferencia field. Apart from the DTO types used, the factory chain matches the
        /// regular Morfar.
        /// </summary>
        public static EtiquetaConfiguracao Morfar(this EtiquetaConfiguracaoMobileDto etiquetaConfiguracao, string empresaReferencia)
        {
            if (!etiquetaConfiguracao.Is<EtiquetaConfiguracaoMobileDtoNull>())
                return FluentFactory<EtiquetaConfiguracaoFactory>.Init()
                                                                         .SetarId(etiquetaConfiguracao.Id)
                                                                         .SetarVersao(etiquetaConfiguracao.Versao)
                                                                         .SetarAtivo(etiquetaConfiguracao.Ativo)
                                                                         .SetarEmpresaReferencia(empresaReferencia)
                                                                         .SetarCodigoOrigemDado(etiquetaConfiguracao.CodigoOrigemDado)
                                                                         .SetarDescricao(etiquetaConfiguracao.Descricao)
                                                                         .AdicionarCampos(etiquetaConfiguracao.Campos.MorfarCollection())
                                                                         .SetarEtiqueta(etiquetaConfiguracao.Etiqueta.Morfar())
                                                                         .SetarPagina(etiquetaConfiguracao.Pagina.Morfar())
                                                                         .SetarId(etiquetaConfiguracao.Id)
                                                                         .SetarAtivo(etiquetaConfiguracao.Ativo)
                                                                         .SetarVersao(etiquetaConfiguracao.Versao)
                                                                         .Criar();
            return null;
        }
    }

    public static class EtiquetaProjection
    {
        public static EtiquetaDto ProjectedAsDto(this Etiqueta etiqueta)
        {
            if (etiqueta != null)
            {
                // Only width and height are copied. There is no second ProjectedAsDto call here,
                // so this DTO holds just the two dimensions. For example, a 100 by 50 label gives
                // Largura 100 and Altura 50.
                return new EtiquetaDto
                {
                    Largura = etiqueta.Largura,
                    Altura = etiqueta.Altura
                };
            }

            return new EtiquetaDtoNull();
        }

        /// <summary>
        /// A label is built from its two dimensions alone, so a round trip through EtiquetaDto
        /// keeps only width and height.
        /// </summary>
        public static Etiqueta Morfar(this EtiquetaDto etiquetaDto)
        {
            if (!etiquetaDto.Is<EtiquetaDtoNull>())
                return FluentFactory<EtiquetaFactory>.Init()
                                                     .SetarLargura(etiquetaDto.Largura)
                                                     .SetarAltura(etiquetaDto.Altura)
                                                     .Criar();
            // Returning null here is what lets a configuration's Morfar pass a missing label on to
            // its factory.
            return null;
        }

        public static EtiquetaMobileDto ProjectedAsMobileDto(this Etiqueta etiqueta)
        {
            if (etiqueta != null)
            {
                // The mobile label DTO has the same two fields as the regular one and is filled
                // the same way.
                return new EtiquetaMobileDto
                {
                    Largura = etiqueta.Largura,
                    Altura = etiqueta.Altura
                };
            }

            return new EtiquetaMobileDtoNull();
        }

        public static Etiqueta Morfar(this EtiquetaMobileDto etiquetaDto)
        {
            // The mobile Null DTO is checked for here, not EtiquetaDtoNull, so each DTO family
            // needs its own Null type.
            if (!etiquetaDto.Is<EtiquetaMobileDtoNull>())
                return FluentFactory<EtiquetaFactory>.Init()
                                                     .SetarLargura(etiquetaDto.Largura)
                                                     .SetarAltura(etiquetaDto.Altura)
                                                     .Criar();
            return null;
        }
    }
}
