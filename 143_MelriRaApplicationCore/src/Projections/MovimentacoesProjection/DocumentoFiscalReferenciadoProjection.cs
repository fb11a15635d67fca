/*
 * Converts referenced fiscal documents between domain objects and DTOs, in both directions and for
 * single items or collections. ProjectedAsDto fills one DTO from four possible document kinds, and
 * ProjectedAsCollectionDto applies it to each item of a sequence. Morfar passes every DTO field to
 * a fluent factory, and MorfarCollection applies it to each DTO. The
 * DocumentoFiscalReferenciadoDtoNull type connects the two directions: the projections return it
 * for null or empty input, and the Morfar methods turn it back into null.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.DocumentosFiscaisReferenciados;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection
{
    public static class DocumentoFiscalReferenciadoProjection
    {
        public static DocumentoFiscalReferenciadoDto ProjectedAsDto(this IDocumentoFiscalReferenciado documentoFiscalReferenciado)
        {
            // A null input gives a DocumentoFiscalReferenciadoDtoNull instead of null, so callers
            // always get an object, and Morfar maps that type back to null.
            if (HelperObject.IsNull(documentoFiscalReferenciado))
                return new DocumentoFiscalReferenciadoDtoNull();

            var documentoFiscalReferenciadoDto = new DocumentoFiscalReferenciadoDto();


            documentoFiscalReferenciado.ToDo((ChaveAcessoReferenciada x) =>
                {
                    documentoFiscalReferenciadoDto.ChaveAcesso = x.ChaveAcesso.ToStringEmptyWhenNull();
                    documentoFiscalReferenciadoDto.ChaveAcessoSigilosa = x.ChaveAcessoSigilosa;
                    // The model is not stored on this kind of document; it is looked up from the
                    // access key itself.
                    documentoFiscalReferenciadoDto.Modelo = ModelosDocumentoFiscal.ObterPorChaveAcesso(x.ChaveAcesso).ProjectedAsDto();
                });


            documentoFiscalReferenciado.ToDo((CupomFiscalReferenciado x) =>
                {
                documentoFiscalReferenciadoDto.NumeroEcf = x.NumeroEcf;
                documentoFiscalReferenciadoDto.NumeroCoo = x.NumeroCoo;
                documentoFiscalReferenciadoDto.NumeroFabricacao = x.NumeroFabricacaoEcf.ToStringEmptyWhenNull();
                documentoFiscalReferenciadoDto.DataEmissao = x.DataEmissaoCupomFiscal;
                // For coupon references the model DTO is built inline with fixed values instead of
                // being projected from the domain.
                documentoFiscalReferenciadoDto.Modelo = new ModeloDocumentoFiscalDto { Codigo = 25, Modelo = "2D", Descricao = "Cupom Fiscal" };
                });

            documentoFiscalReferenciado.ToDo((NotaFiscalProdutorRuralReferenciada x) =>
                {
                    documentoFiscalReferenciadoDto.Uf = x.Uf.ProjectedAsDto();
                    documentoFiscalReferenciadoDto.DataEmissao = x.DataEmissao;
                    documentoFiscalReferenciadoDto.Cnpj = x.Cnpj.ToStringEmptyWhenNull();
                    documentoFiscalReferenciadoDto.Cpf = x.Cpf.ToStringEmptyWhenNull();
                    documentoFiscalReferenciadoDto.Ie = x.Ie.ToStringEmptyWhenNull();
                    documentoFiscalReferenciadoDto.Serie = x.Serie.ToStringEmptyWhenNull();
                    documentoFiscalReferenciadoDto.Numero = x.Numero.ToStringEmptyWhenNull();
                    documentoFiscalReferenciadoDto.ChaveAcessoCte = x.ChaveAcessoCte.ToStringEmptyWhenNull();
                    documentoFiscalReferenciadoDto.Modelo = x.Modelo.ProjectedAsDto();
                    documentoFiscalReferenciadoDto.PercentualFunrural = x.PercentualFunrural;
                });

            documentoFiscalReferenciado.ToDo((NotaFiscalReferenciada x) =>
                {
                    documentoFiscalReferenciadoDto.Uf = x.Uf.ProjectedAsDto();
                    documentoFiscalReferenciadoDto.DataEmissao = x.DataEmissao;
                    documentoFiscalReferenciadoDto.Cnpj = x.Cnpj.ToStringEmptyWhenNull();
                    documentoFiscalReferenciadoDto.Serie = x.Serie.ToStringEmptyWhenNull();
                    documentoFiscalReferenciadoDto.Numero = x.Numero.ToStringEmptyWhenNull();
                    documentoFiscalReferenciadoDto.Modelo = x.Modelo.ProjectedAsDto();
                });

            return documentoFiscalReferenciadoDto;
        }

        /// <summary>
        /// Select is lazy, so each item is projected only when the result is enumerated.
        /// </summary>
        public static IEnumerable<DocumentoFiscalReferenciadoDto> ProjectedAsCollectionDto(this IEnumerable<IDocumentoFiscalReferenciado> documentosFiscaisReferenciados)
        {
            // The list from ToListEmptyWhenNull is what both Any and Select work on, and a null
            // input becomes an empty list.
            var documentosFiscaisReferenciadosProjection = documentosFiscaisReferenciados.ToListEmptyWhenNull();

            if (documentosFiscaisReferenciadosProjection.Any())
                return documentosFiscaisReferenciadosProjection.Select(ProjectedAsDto);

            // Null or empty input gives an empty List<DocumentoFiscalReferenciadoDtoNull>,
            // returned as IEnumerable<DocumentoFiscalReferenciadoDto> through covariance;
            // MorfarCollection checks for this type and returns null.
            IEnumerable<DocumentoFiscalReferenciadoDto> documentosFiscaisReferenciadosDto = new List<DocumentoFiscalReferenciadoDtoNull>();
            return documentosFiscaisReferenciadosDto;
        }

        public static IDocumentoFiscalReferenciado Morfar(this DocumentoFiscalReferenciadoDto documentoFiscalReferenciadoDto)
        {
            // This is the reverse of ProjectedAsDto's null case, so a null document that was
            // projected comes back as null.
            if (documentoFiscalReferenciadoDto.Is<DocumentoFiscalReferenciadoDtoNull>()) return null;

            // Every DTO field is passed to the factory whatever the document kind, so Criar
            // receives the full set of values.
            return FluentFactory<DocumentoFiscalReferenciadoFactory>.Init()
                .SetarUf(documentoFiscalReferenciadoDto.Uf.Morfar())
                .SetarDataEmissao(documentoFiscalReferenciadoDto.DataEmissao)
                .SetarCnpj(documentoFiscalReferenciadoDto.Cnpj)
                .SetarSerie(documentoFiscalReferenciadoDto.Serie)
                .SetarNumero(documentoFiscalReferenciadoDto.Numero)
                .SetarCpf(documentoFiscalReferenciadoDto.Cpf)
                .SetarIe(documentoFiscalReferenciadoDto.Ie)
                .SetarModelo(documentoFiscalReferenciadoDto.Modelo.Morfar())
                .SetarChaveAcessoCte(documentoFiscalReferenciadoDto.ChaveAcessoCte)
                .SetarNumeroEcf(documentoFiscalReferenciadoDto.NumeroEcf)
                .SetarNumeroCoo(documentoFiscalReferenciadoDto.NumeroCoo)
                .SetarChaveAcesso(documentoFiscalReferenciadoDto.ChaveAcesso)
                .SetarChaveAcessoSigilosa(documentoFiscalReferenciadoDto.ChaveAcessoSigilosa)
                .SetarNumeroFabricacao(documentoFiscalReferenciadoDto.NumeroFabricacao)
                .SetarPercentualFunrural(documentoFiscalReferenciadoDto.PercentualFunrural)
                .Criar();
        }

        public static IEnumerable<IDocumentoFiscalReferenciado> MorfarCollection(this IEnumerable<DocumentoFiscalReferenciadoDto> documentosFiscaisReferenciadosDto)
        {
            // An empty sentinel list from ProjectedAsCollectionDto gives null. Any other sequence
            // is mapped lazily, and each DocumentoFiscalReferenciadoDtoNull element inside it
            // becomes null through Morfar.
            return documentosFiscaisReferenciadosDto.Is<IEnumerable<DocumentoFiscalReferenciadoDtoNull>>() ? null : documentosFiscaisReferenciadosDto.Select(a => a.Morfar());
        }
    }
}
