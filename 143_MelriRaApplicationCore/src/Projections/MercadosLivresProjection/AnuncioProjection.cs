/*
 * Converts between the Anuncio domain entity and AnuncioDto in both directions, and provides a
 * collection helper. ProjectedAsDto copies the scalar fields and hands nested images, attributes
 * and variations to their own projection extensions. It then adds a GarantiaAnuncioDto only when a
 * warranty type is present. Morfar goes the other way through the fluent AnuncioFactory, mostly
 * pairing each ToStringEmptyWhenNull on the way out with IsEmptyUseNull on the way in, and takes
 * the company reference from its caller instead of the dto.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.MercadosLivres;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates;
using MelriRa.Domain.Main.Aggregates.MercadosLivresAgg;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MercadosLivresProjection
{
    public static class AnuncioProjection
    {
        /// <summary>
        /// A null entity maps to an AnuncioDtoNull instance rather than to null, and the warranty
        /// block below is skipped for it.
        /// </summary>
        public static AnuncioDto ProjectedAsDto(this Anuncio anuncio)
        {
            // Member access binds tighter than ?:, so the trailing ProjectedAsDto(anuncio) call
            // applies only to the newly built AnuncioDto, never to the AnuncioDtoNull branch, and
            // its return value is what dto holds. ToText is filled from Titulo, the same source as
            // the Titulo property.
            var dto = anuncio.IsNull()
                ? new AnuncioDtoNull() as AnuncioDto
                : new AnuncioDto
                {
                    Descricao = anuncio.Descricao.ToStringEmptyWhenNull(),
                    Preco = anuncio.Preco,
                    CategoriaDescricao = anuncio.CategoriaDescricao.ToStringEmptyWhenNull(),
                    CategoriaId = anuncio.CategoriaId.ToStringEmptyWhenNull(),
                    IdMercadoLivre = anuncio.IdMercadoLivre.ToStringEmptyWhenNull(),
                    Imagens = anuncio.Imagens.ProjectedAsCollectionDto(),
                    Novo = anuncio.Novo,
                    ProdutoServicoEmpresaReferencia = anuncio.ProdutoServicoEmpresaReferencia.ToStringEmptyWhenDefault(),
                    KitReferencia = anuncio.KitReferencia.ToStringEmptyWhenDefault(),
                    QuantidadeDisponivel = anuncio.QuantidadeDisponivel,
                    Titulo = anuncio.Titulo.ToStringEmptyWhenNull(),
                    Classificado = anuncio.Classificado,
                    NomeFamilia = anuncio.NomeFamilia.ToStringEmptyWhenNull(),

                    ToText = anuncio.Titulo.ToStringEmptyWhenNull(),
                    Status = anuncio.Status,
                    TipoAnuncioDescricao = anuncio.TipoAnuncioDescricao.ToStringEmptyWhenNull(),
                    TipoAnuncioId = anuncio.TipoAnuncioId.ToStringEmptyWhenNull(),
                    ProdutoServicoEmpresaDescricao = anuncio.ProdutoServicoEmpresaDescricao.ToStringEmptyWhenNull(),
                    ProdutoServicoEmpresaPrecoReferencia = anuncio.ProdutoServicoEmpresaPrecoReferencia.ToStringEmptyWhenDefault(),
                    Deletado = anuncio.Deletado,
                    Permalink = anuncio.Permalink.ToStringEmptyWhenNull(),
                    Atributos = anuncio.Atributos.ProjectedAsCollection(),
                    ProdutoServicoCodigoInterno = anuncio.ProdutoServicoCodigoInterno.ToStringEmptyWhenNull(),
                    UtilizarInformacaoCadastroSincronismo = anuncio.UtilizarInformacaoCadastroSincronismo,
                    PossuiGrade = anuncio.PossuiGrade,
                    Variacoes = anuncio.Variacoes.ProjectedAsCollectionDto(),
                    AtributoVariacaoLinhaId = anuncio.AtributoVariacaoLinhaId.ToStringEmptyWhenNull(),
                    AtributoVariacaoColunaId = anuncio.AtributoVariacaoColunaId.ToStringEmptyWhenNull(),
                    TabelaMedidasId = anuncio.TabelaMedidasId.ToStringEmptyWhenNull(),
                    ExigeTabelaMedidas = anuncio.ExigeTabelaMedidas
                }.ProjectedAsDto(anuncio);

            // The warranty is projected only for a non-null entity whose TipoGarantia is neither
            // null nor empty; otherwise dto.Garantia keeps whatever the dto already had. For
            // example, TipoGarantia "" with TempoGarantia 12 produces no GarantiaAnuncioDto, so
            // the 12 does not reach the dto.
            if (!anuncio.IsNull() && !string.IsNullOrEmpty(anuncio.TipoGarantia))
            {
                dto.Garantia = new GarantiaAnuncioDto
                    {
                        TempoGarantia = anuncio.TempoGarantia,
                        TipoTempoGarantia = anuncio.TipoTempoGarantia.ToStringEmptyWhenNull(),
                        TipoGarantia = anuncio.TipoGarantia.ToStringEmptyWhenNull()
                    };
            }

            return dto;
        }

        /// <summary>
        /// Returns a deferred Select, so ProjectedAsDto runs again for every item on each
        /// enumeration of the result; an input with no elements gives an empty sequence.
        /// </summary>
        public static IEnumerable<AnuncioDto> ProjectedAsCollectionDto(this IEnumerable<Anuncio> anuncios)
        {
            var listAnuncio = anuncios.ToListEmptyWhenNull();

            // Enumerable.Empty<AnuncioDtoNull>() is accepted as IEnumerable<AnuncioDto> through
            // the covariance of IEnumerable<T>, and it holds no elements either way.
            return listAnuncio.Any()
                ? listAnuncio.Select(ProjectedAsDto)
                : Enumerable.Empty<AnuncioDtoNull>();
        }

        /// <summary>
        /// empresaReferencia comes from the caller, not from the dto. Most string fields go through
        /// IsEmptyUseNull, mirroring ToStringEmptyWhenNull in ProjectedAsDto, while CategoriaId and
        /// ProdutoServicoCodigoInterno are passed to the factory as they are.
        /// </summary>
        public static Anuncio Morfar(this AnuncioDto dto, string empresaReferencia)
        {
            // dto.Garantia is dereferenced for three setters without a check, so the dto must
            // carry a Garantia object. Id, Versao and Ativo are set last, and Criar builds the
            // entity from everything accumulated in the chain.
            return FluentFactory<AnuncioFactory>.Init()
                .SetarCategoriaDescricao(dto.CategoriaDescricao.IsEmptyUseNull())
                .SetarCategoriaId(dto.CategoriaId)
                .SetarDescricao(dto.Descricao.IsEmptyUseNull())
                .SetarEmpresaReferencia(empresaReferencia)
                .SetarIdMercadoLivre(dto.IdMercadoLivre.IsEmptyUseNull())
                .SetarImagens(dto.Imagens.MorfarCollection())
                .SetarNovo(dto.Novo)
                .SetarProdutoServicoEmpresaDescricao(dto.ProdutoServicoEmpresaDescricao.IsEmptyUseNull())
                .SetarProdutoServicoEmpresaPrecoReferencia(dto.ProdutoServicoEmpresaPrecoReferencia)
                .SetarProdutoServicoEmpresaReferencia(dto.ProdutoServicoEmpresaReferencia)
                .SetarKitReferencia(dto.KitReferencia)
                .SetarQuantidadeDisponivel(dto.QuantidadeDisponivel)
                .SetarStatus(dto.Status)
                .SetarTipoAnuncioId(dto.TipoAnuncioId.IsEmptyUseNull())
                .SetarTipoAnuncioDescricao(dto.TipoAnuncioDescricao.IsEmptyUseNull())
                .SetarTitulo(dto.Titulo.IsEmptyUseNull())
                .SetarClassificado(dto.Classificado)
                .SetarNomeFamilia(dto.NomeFamilia.IsEmptyUseNull())
                .SetarPreco(dto.Preco)
                .SetarDeletado(dto.Deletado)
                .SetarPermalink(dto.Permalink.IsEmptyUseNull())
                .SetarAtributos(dto.Atributos.MorfarCollection())
                .SetarCodigoInterno(dto.ProdutoServicoCodigoInterno)
                .SetarTipoGarantia(dto.Garantia.TipoGarantia.IsEmptyUseNull())
                .SetarTempoGarantia(dto.Garantia.TempoGarantia)
                .SetarTipoTempoGarantia(dto.Garantia.TipoTempoGarantia.IsEmptyUseNull())
                .SetarUtilizarInformacaoCadastroSincronismo(dto.UtilizarInformacaoCadastroSincronismo)
                .SetarPossuiGrade(dto.PossuiGrade)
                .SetarVariacoes(dto.Variacoes.MorfarCollection())
                .SetarAtributoVariacaoLinhaId(dto.AtributoVariacaoLinhaId.IsEmptyUseNull())
                .SetarAtributoVariacaoColunaId(dto.AtributoVariacaoColunaId.IsEmptyUseNull())
                .SetarTabelaMedidasId(dto.TabelaMedidasId.IsEmptyUseNull())
                .SetarExigeTabelaMedidas(dto.ExigeTabelaMedidas)
                .SetarId(dto.Id)
                .SetarVersao(dto.Versao)
                .SetarAtivo(dto.Ativo)
                .Criar();
        }
    }
}
