/*
 * Converts a Shopee listing (Anuncio) to and from AnuncioDto. Each nested part (images, wholesale
 * tiers, variations, dimensions, logistics and attributes) is handed to the matching projection
 * class in this namespace. ProjectedAsDto fills the DTO field by field and ends with the shared
 * EntityProjection step. Morfar goes the other way through FluentFactory<AnuncioFactory>, and
 * takes the company reference from the caller rather than from the DTO. Many text fields go out
 * through ToStringEmptyWhenNull and several come back through IsEmptyUseNull.
 */
using MelriRa.Application.Main.Dto.Shopees;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.ShopeesAgg;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.ShopeesProjection
{
    public static class AnuncioProjection
    {
        public static AnuncioDto ProjectedAsDto(this Anuncio anuncio)
        {
            if (!anuncio.IsNull())
            {
                var dto = new AnuncioDto
                {
                    Descricao = anuncio.Descricao.ToStringEmptyWhenNull(),
                    Preco = anuncio.Preco,
                    CategoriaId = anuncio.CategoriaId.ToStringEmptyWhenNull(),
                    CategoriaDescricao = anuncio.CategoriaDescricao.ToStringEmptyWhenNull(),
                    IdShopee = anuncio.IdShopee,
                    AlertasShopee = anuncio.AlertasShopee.ToStringEmptyWhenNull(),
                    PossuiGrade = anuncio.PossuiGrade,
                };

                // Images are wrapped in an ImagemDto container rather than assigned as a bare
                // collection; Morfar unwraps them again through dto.Imagens.Imagens.
                dto.Imagens = new ImagemDto
                {
                    Imagens = ImagemAnuncioProjection.ProjectedAsCollectionDto(anuncio.Imagens),
                };

                dto.Condicao = anuncio.Condicao;

                dto.Wholesale = WholesaleProjection.ProjectedAsCollectionDto(anuncio.Wholesale);

                dto.Variacoes = ModelProjection.ProjectedAsCollectionDto(anuncio.Variacoes);

                dto.VideoUrl = anuncio.VideoUrl.ToStringEmptyWhenNull();
                dto.ThumbnailUrl = anuncio.ThumbnailUrl.ToStringEmptyWhenNull();
                dto.VideoUploadId = anuncio.VideoUploadId.ToStringEmptyWhenNull();

                // Dimencoes must be non-null: DimencoesProjection.ProjectedAsDto has no null guard
                // and reads its members directly.
                dto.Dimencoes = DimencoesProjection.ProjectedAsDto(anuncio.Dimencoes);

                dto.SobEncomenda = anuncio.SobEncomenda;

                dto.DiasParaEnvio = anuncio.DiasParaEnvio;

                dto.Logistica = Projections.ShopeesProjection.LogisticaProjection.ProjectedAsCollectionDto(anuncio.Logistica);

                dto.IdMarca = anuncio.IdMarca;

                dto.DescricaoMarca = anuncio.DescricaoMarca.ToStringEmptyWhenNull();

                // These reference fields use ToStringEmptyWhenDefault rather than
                // ToStringEmptyWhenNull, and Morfar passes their DTO values back to the factory
                // without IsEmptyUseNull.
                dto.ProdutoServicoEmpresaReferencia = anuncio.ProdutoServicoEmpresaReferencia.ToStringEmptyWhenDefault();

                dto.KitReferencia = anuncio.KitReferencia.ToStringEmptyWhenDefault();

                dto.QuantidadeDisponivel = anuncio.QuantidadeDisponivel;

                dto.Titulo = anuncio.Titulo.ToStringEmptyWhenNull();

                // ToText is filled from Titulo, the same source as the line above, so both carry
                // the same string.
                dto.ToText = anuncio.Titulo.ToStringEmptyWhenNull();

                dto.Status = anuncio.Status;

                dto.ProdutoServicoEmpresaDescricao = anuncio.ProdutoServicoEmpresaDescricao.ToStringEmptyWhenNull();

                dto.ProdutoServicoEmpresaCodigoBarras = anuncio.ProdutoServicoEmpresaCodigoBarras.ToStringEmptyWhenNull();

                dto.ProdutoServicoEmpresaPrecoReferencia = anuncio.ProdutoServicoEmpresaPrecoReferencia.ToStringEmptyWhenDefault();

                dto.Deletado = anuncio.Deletado;

                dto.Permalink = anuncio.Permalink.ToStringEmptyWhenNull();

                dto.Atributos = AtributoProjection.ProjectedAsCollection(anuncio.Atributos);

                dto.ProdutoServicoCodigoInterno = anuncio.ProdutoServicoCodigoInterno.ToStringEmptyWhenNull();

                dto.UtilizarInformacaoCadastroSincronismo = anuncio.UtilizarInformacaoCadastroSincronismo;

                dto.IdModeloTabelaMedidas = anuncio.IdModeloTabelaMedidas;
                dto.IdImagemTabelaMedidas = anuncio.IdImagemTabelaMedidas.ToStringEmptyWhenNull();
                dto.UrlImagemTabelaMedidas = anuncio.UrlImagemTabelaMedidas.ToStringEmptyWhenNull();

                // The shared EntityProjection step runs last, after every listing-specific field
                // is set; the cast back to AnuncioDto throws InvalidCastException if that call
                // returns any other type.
                return (AnuncioDto)EntityProjection.ProjectedAsDto(dto, anuncio);
            }

            // A null listing gets this object instead of null; it is returned as an AnuncioDto, so
            // callers always receive an instance.
            return new AnuncioDtoNull();
        }

        public static IEnumerable<AnuncioDto> ProjectedAsCollectionDto(this IEnumerable<Anuncio> anuncios)
        {
            var anunciosCollection = anuncios.ToListEmptyWhenNull();

            // An empty list from ToListEmptyWhenNull short-circuits to an empty sequence of
            // AnuncioDtoNull, which covariance lets stand as IEnumerable<AnuncioDto>. Otherwise
            // ProjectedAsDto runs lazily per element when the caller enumerates, and again on
            // every re-enumeration.
            if (!anunciosCollection.Any()) return Enumerable.Empty<AnuncioDtoNull>();

            return anunciosCollection.Select(ProjectedAsDto);
        }

        /// <summary>
        /// empresaReferencia is the only value not read from the DTO, and dto.Imagens must be
        /// non-null because its Imagens collection is read directly. Descricao, AlertasShopee,
        /// ProdutoServicoEmpresaDescricao, Titulo, Permalink and the two size-chart image fields go
        /// through IsEmptyUseNull, reversing ProjectedAsDto's empty-string handling. Other strings
        /// such as VideoUrl, CategoriaId and DescricaoMarca are passed as they arrive.
        /// </summary>
        public static Anuncio Morfar(this AnuncioDto dto, string empresaReferencia)
        {
            return
                FluentFactory<AnuncioFactory>
                .Init()
                .SetarAtivo(dto.Ativo)
                .SetarCategoriaId(dto.CategoriaId)
                .SetarCategoriaDescricao(dto.CategoriaDescricao)
                .SetarDescricao(dto.Descricao.IsEmptyUseNull())
                .SetarEmpresaReferencia(empresaReferencia)
                .SetarIdShopee(dto.IdShopee)
                .SetarAlertasShopee(dto.AlertasShopee.IsEmptyUseNull())
                .SetarPossuiGrade(dto.PossuiGrade)
                .SetarImagens(ImagemAnuncioProjection.MorfarCollection(dto.Imagens.Imagens))
                .SetarCondicao(dto.Condicao)
                .SetarVideoUrl(dto.VideoUrl)
                .SetarThumbnailUrl(dto.ThumbnailUrl)
                .SetarVideoUploadId(dto.VideoUploadId)
                .SetarWholesale(WholesaleProjection.MorfarCollection(dto.Wholesale))
                .SetarVariacoes(ModelProjection.MorfarCollection(dto.Variacoes))
                .SetarDimencoes(DimencoesProjection.Morfar(dto.Dimencoes))
                .SetarSobEncomenda(dto.SobEncomenda)
                .SetarDiasParaEnvio(dto.DiasParaEnvio)
                .SetarLogistica(Projections.ShopeesProjection.LogisticaProjection.MorfarCollection(dto.Logistica))
                .SetarProdutoServicoEmpresaDescricao(dto.ProdutoServicoEmpresaDescricao.IsEmptyUseNull())
                .SetarProdutoServicoEmpresaPrecoReferencia(dto.ProdutoServicoEmpresaPrecoReferencia)
                .SetarProdutoServicoEmpresaReferencia(dto.ProdutoServicoEmpresaReferencia)
                .SetarProdutoServicoEmpresaCodigoBarras(dto.ProdutoServicoEmpresaCodigoBarras)
                .SetarKitReferencia(dto.KitReferencia)
                .SetarQuantidadeDisponivel(dto.QuantidadeDisponivel)
                .SetarStatus(dto.Status)
                .SetarTitulo(dto.Titulo.IsEmptyUseNull())
                .SetarPreco(dto.Preco)
                .SetarDeletado(dto.Deletado)
                .SetarPermalink(dto.Permalink.IsEmptyUseNull())
                .SetarAtributos(AtributoProjection.MorfarCollection(dto.Atributos))
                .SetarIdMarca(dto.IdMarca)
                .SetarDescricaoMarca(dto.DescricaoMarca)
                .SetarCodigoInterno(dto.ProdutoServicoCodigoInterno)
                .SetarId(dto.Id)
                .SetarVersao(dto.Versao)
                .SetarUtilizarInformacaoCadastroSincronismo(dto.UtilizarInformacaoCadastroSincronismo)
                .SetarIdModeloTabelaMedidas(dto.IdModeloTabelaMedidas)
                .SetarIdImagemTabelaMedidas(dto.IdImagemTabelaMedidas.IsEmptyUseNull())
                .SetarUrlImagemTabelaMedidas(dto.UrlImagemTabelaMedidas.IsEmptyUseNull())
                .Criar();
        }
    }
}
