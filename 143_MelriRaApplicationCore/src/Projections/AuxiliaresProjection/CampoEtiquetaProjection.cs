/*
 * Converts label field data between the CampoEtiqueta domain object and two DTO shapes, a regular
 * one and a mobile one, in both directions. The ProjectedAs methods copy each property and return
 * a DtoNull marker for a null source. Their collection versions map each element, or return an
 * empty list of the marker type when there is nothing to map. The Morfar methods go the other way
 * through the fluent CampoEtiquetaFactory, turning a marker DTO into null, and MorfarCollection
 * maps whole sequences. The two shapes differ only in the image, which is kept as bytes in one and
 * as Base64 text in the other.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Etiquetas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
    public static class CampoEtiquetaProjection
    {
        /// <summary>
        /// Numeric and boolean values are copied as they are; only the text and image fields go
        /// through the EmptyWhenNull helpers.
        /// </summary>
        public static CampoEtiquetaDto ProjectedAsDto(this CampoEtiqueta campoEtiqueta)
        {
            if (campoEtiqueta.IsNotNull())
                return new CampoEtiquetaDto
                {
                    Altura = campoEtiqueta.Altura,
                    Angulo = campoEtiqueta.Angulo,
                    CodigoAlinhamento = campoEtiqueta.CodigoAlinhamento,
                    CodigoCampo = campoEtiqueta.CodigoCampo,
                    Cor = campoEtiqueta.Cor.ToStringEmptyWhenNull(),
                    Fonte = campoEtiqueta.Fonte.ToStringEmptyWhenNull(),
                    Largura = campoEtiqueta.Largura,
                    Negrito = campoEtiqueta.Negrito,
                    PadraoCodigoBarra = campoEtiqueta.PadraoCodigoBarra.ToStringEmptyWhenNull(),
                    QuebrarLinha = campoEtiqueta.QuebrarLinha,
                    PosicaoX = campoEtiqueta.PosicaoX,
                    PosicaoY = campoEtiqueta.PosicaoY,
                    TamanhoFonte = campoEtiqueta.TamanhoFonte,
                    CasasDecimais = campoEtiqueta.CasasDecimais,
                    Texto = campoEtiqueta.Texto.ToStringEmptyWhenNull(),
                    Imagem = campoEtiqueta.Imagem.ToArrayByteEmptyWhenNull(),
                    Opacidade = campoEtiqueta.Opacidade,
                    OrientacaoCodigoBarras = campoEtiqueta.OrientacaoCodigoBarras.ToStringEmptyWhenNull(),
                    FormatoDataHora = campoEtiqueta.FormatoDataHora.ToStringEmptyWhenNull(),
                    NaoMostrarTextoBarras = campoEtiqueta.NaoMostrarTextoBarras
                };
            return new CampoEtiquetaDtoNull();
        }

        /// <summary>
        /// ToListEmptyWhenNull materialises the input once, so a null or empty sequence falls
        /// through to the empty marker-typed list; otherwise the lazy Select projects again on each
        /// enumeration.
        /// </summary>
        public static IEnumerable<CampoEtiquetaDto> ProjectedAsCollectionDto(this IEnumerable<CampoEtiqueta> camposEtiqueta)
        {
            var camposEtiquetaCol = camposEtiqueta.ToListEmptyWhenNull();
            if (camposEtiquetaCol.Any())
                return camposEtiquetaCol.Select(ProjectedAsDto);
            return new List<CampoEtiquetaDtoNull>();
        }

        public static CampoEtiqueta Morfar(this CampoEtiquetaDto campoEtiqueta)
        {
            // A CampoEtiquetaDtoNull marker maps to null, so the Select in MorfarCollection can
            // yield null entries for marker items.
            if (campoEtiqueta.Is<CampoEtiquetaDtoNull>()) return null;

            // Each DTO property is handed to its factory setter before Criar builds the entity; a
            // property added to the DTO needs its setter here and in the mobile overload as well.
            return FluentFactory<CampoEtiquetaFactory>.Init()
                .SetarAltura(campoEtiqueta.Altura)
                .SetarAngulo(campoEtiqueta.Angulo)
                .SetarCasasDecimais(campoEtiqueta.CasasDecimais)
                .SetarCodigoAlinhamento(campoEtiqueta.CodigoAlinhamento)
                .SetarCodigoCampo(campoEtiqueta.CodigoCampo)
                .SetarCor(campoEtiqueta.Cor)
                .SetarFonte(campoEtiqueta.Fonte)
                .SetarLargura(campoEtiqueta.Largura)
                .SetarNegrito(campoEtiqueta.Negrito)
                .SetarPadraoCodigoBarra(campoEtiqueta.PadraoCodigoBarra)
                .SetarPosicaoX(campoEtiqueta.PosicaoX)
                .SetarPosicaoY(campoEtiqueta.PosicaoY)
                .SetarQuebraLinha(campoEtiqueta.QuebrarLinha)
                .SetarTamanhoFonte(campoEtiqueta.TamanhoFonte)
                .SetarTexto(campoEtiqueta.Texto)
                .SetarImagem(campoEtiqueta.Imagem)
                .SetarOpacidade(campoEtiqueta.Opacidade)
                .SetarOrientacaoCodigoBarras(campoEtiqueta.OrientacaoCodigoBarras)
                .SetarFormatoDataHora(campoEtiqueta.FormatoDataHora)
                .SetarNaoMostrarTextoBarras(campoEtiqueta.NaoMostrarTextoBarras)
                .Criar();
        }

        public static IEnumerable<CampoEtiqueta> MorfarCollection(this IEnumerable<CampoEtiquetaDto> camposEtiquetaDto)
        {
            // The empty list from ProjectedAsCollectionDto has element type CampoEtiquetaDtoNull,
            // the type tested here, so that result maps back to null rather than to an empty
            // sequence; any other sequence is mapped lazily item by item.
            if (!camposEtiquetaDto.Is<IEnumerable<CampoEtiquetaDtoNull>>())
                return camposEtiquetaDto.Select(Morfar);
            return null;
        }

        /// <summary>
        /// Uses the same field mapping as ProjectedAsDto except for the image, which becomes Base64
        /// text, and a null image gives an empty string. For example, bytes {1,2,3} become "AQID".
        /// </summary>
        public static CampoEtiquetaMobileDto ProjectedAsMobileDto(this CampoEtiqueta campoEtiqueta)
        {
            if (campoEtiqueta.IsNotNull())
                return new CampoEtiquetaMobileDto
                {
                    Altura = campoEtiqueta.Altura,
                    Angulo = campoEtiqueta.Angulo,
                    CodigoAlinhamento = campoEtiqueta.CodigoAlinhamento,
                    CodigoCampo = campoEtiqueta.CodigoCampo,
                    Cor = campoEtiqueta.Cor.ToStringEmptyWhenNull(),
                    Fonte = campoEtiqueta.Fonte.ToStringEmptyWhenNull(),
                    Largura = campoEtiqueta.Largura,
                    Negrito = campoEtiqueta.Negrito,
                    PadraoCodigoBarra = campoEtiqueta.PadraoCodigoBarra.ToStringEmptyWhenNull(),
                    QuebrarLinha = campoEtiqueta.QuebrarLinha,
                    PosicaoX = campoEtiqueta.PosicaoX,
                    PosicaoY = campoEtiqueta.PosicaoY,
                    TamanhoFonte = campoEtiqueta.TamanhoFonte,
                    CasasDecimais = campoEtiqueta.CasasDecimais,
                    Texto = campoEtiqueta.Texto.ToStringEmptyWhenNull(),
                    Imagem = campoEtiqueta.Imagem.IsNotNull() ? System.Convert.ToBase64String(campoEtiqueta.Imagem) : string.Empty,
                    Opacidade = campoEtiqueta.Opacidade,
                    OrientacaoCodigoBarras = campoEtiqueta.OrientacaoCodigoBarras.ToStringEmptyWhenNull(),
                    FormatoDataHora = campoEtiqueta.FormatoDataHora.ToStringEmptyWhenNull(),
                    NaoMostrarTextoBarras = campoEtiqueta.NaoMostrarTextoBarras
                };
            return new CampoEtiquetaMobileDtoNull();
        }

        /// <summary>
        /// Mirrors ProjectedAsCollectionDto for the mobile shape, falling back to an empty
        /// CampoEtiquetaMobileDtoNull list.
        /// </summary>
        public static IEnumerable<CampoEtiquetaMobileDto> ProjectedAsCollectionMobileDto(this IEnumerable<CampoEtiqueta> camposEtiqueta)
        {
            var camposEtiquetaCol = camposEtiqueta.ToListEmptyWhenNull();
            if (camposEtiquetaCol.Any())
                return camposEtiquetaCol.Select(ProjectedAsMobileDto);
            return new List<CampoEtiquetaMobileDtoNull>();
        }

        public static CampoEtiqueta Morfar(this CampoEtiquetaMobileDto campoEtiqueta)
        {
            // A CampoEtiquetaMobileDtoNull marker maps to null without touching the factory.
            if (campoEtiqueta.Is<CampoEtiquetaMobileDtoNull>()) return null;

            // The Base64 image is decoded back to bytes, so "AQID" yields {1,2,3} and an empty
            // string yields an empty array; text that is not valid Base64 makes
            // Convert.FromBase64String throw FormatException.
            return FluentFactory<CampoEtiquetaFactory>.Init()
                .SetarAltura(campoEtiqueta.Altura)
                .SetarAngulo(campoEtiqueta.Angulo)
                .SetarCasasDecimais(campoEtiqueta.CasasDecimais)
                .SetarCodigoAlinhamento(campoEtiqueta.CodigoAlinhamento)
                .SetarCodigoCampo(campoEtiqueta.CodigoCampo)
                .SetarCor(campoEtiqueta.Cor)
                .SetarFonte(campoEtiqueta.Fonte)
                .SetarLargura(campoEtiqueta.Largura)
                .SetarNegrito(campoEtiqueta.Negrito)
                .SetarPadraoCodigoBarra(campoEtiqueta.PadraoCodigoBarra)
                .SetarPosicaoX(campoEtiqueta.PosicaoX)
                .SetarPosicaoY(campoEtiqueta.PosicaoY)
                .SetarQuebraLinha(campoEtiqueta.QuebrarLinha)
                .SetarTamanhoFonte(campoEtiqueta.TamanhoFonte)
                .SetarTexto(campoEtiqueta.Texto)
                .SetarImagem(System.Convert.FromBase64String(campoEtiqueta.Imagem))
                .SetarOpacidade(campoEtiqueta.Opacidade)
                .SetarOrientacaoCodigoBarras(campoEtiqueta.OrientacaoCodigoBarras)
                .SetarFormatoDataHora(campoEtiqueta.FormatoDataHora)
                .SetarNaoMostrarTextoBarras(campoEtiqueta.NaoMostrarTextoBarras)
                .Criar();
        }

        public static IEnumerable<CampoEtiqueta> MorfarCollection(this IEnumerable<CampoEtiquetaMobileDto> camposEtiquetaDto)
        {
            // As with the regular overload, a sequence typed as CampoEtiquetaMobileDtoNull, such
            // as the empty list from ProjectedAsCollectionMobileDto, maps to null.
            if (!camposEtiquetaDto.Is<IEnumerable<CampoEtiquetaMobileDtoNull>>())
                return camposEtiquetaDto.Select(Morfar);
            return null;
        }
    }
}
