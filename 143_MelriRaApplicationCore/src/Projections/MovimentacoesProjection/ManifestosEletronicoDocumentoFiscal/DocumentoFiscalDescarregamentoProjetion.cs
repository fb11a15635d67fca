/*
 * Maps unloading fiscal documents between the domain DocumentoFiscalDescarregamento and its DTO.
 * The DTO stores IsCte from a runtime type check on the domain object. Morfar hands that flag back
 * to a fluent factory, so the subtype is rebuilt on the way back. Transport units go through their
 * own collection projections in each direction. A null domain object gives an empty DTO, while a
 * null DTO gives null.
 */
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ManifestosEletronicoDocumentoFiscal
{
    public static class DocumentoFiscalDescarregamentoProjetion
    {
        public static DocumentoFiscalDescarregamentoDto ProjectedAsDto(this DocumentoFiscalDescarregamento documento)
        {
            if (documento.IsNotNull())
                return new DocumentoFiscalDescarregamentoDto
                {
                    ChaveAcesso = documento.ChaveAcesso.ToStringEmptyWhenNull(),
                    IndicadorReentrega = documento.IndicadorReentrega,
                    IsCte = documento.Is<DocumentoFiscalDescarregamentoCte>(),
                    SegundoCodigoBarras = documento.SegundoCodigoBarras.ToStringEmptyWhenNull(),
                    UnidadesTransporte = documento.UnidadesTransporte.ProjectedAsCollectionDto(),
                    PrecoTotal = documento.PrecoTotal,
                    PesoBruto = documento.PesoBrutoTotal
                };
            
            return new DocumentoFiscalDescarregamentoDto();
        }
        
        public static IEnumerable<DocumentoFiscalDescarregamentoDto> ProjectedAsCollectionDto(this IEnumerable<DocumentoFiscalDescarregamento> documentos)
        {
            var collection = documentos.ToListEmptyWhenNull();

            if (!collection.Any())
                return Enumerable.Empty<DocumentoFiscalDescarregamentoDto>();
            
            // Deferred, so ProjectedAsDto runs once per enumeration pass, together with its nested
            // unit projection.
            return collection.Select(ProjectedAsDto);
        }
        
        public static DocumentoFiscalDescarregamento Morfar(this DocumentoFiscalDescarregamentoDto dto)
        {
            if (dto.IsNotNull())
                return FluentFactory<DocumentoFiscalDescarregamentoFactory>
                        .Init()
                        .SetarIsCte(dto.IsCte)
                        .SetarChaveAcesso(dto.ChaveAcesso)
                        .SetarSegundoCodigoBarras(dto.SegundoCodigoBarras)
                        .SetarIndicadorReentrega(dto.IndicadorReentrega)
                        .SetarUnidadesTransporte(dto.UnidadesTransporte.MorfarCollection())
                        .SetarPrecoTotal(dto.PrecoTotal)
                        .SetarPeso(dto.PesoBruto)
                        .Criar();

            return null;
        }
        
        public static IEnumerable<DocumentoFiscalDescarregamento> MorfarCollection(this IEnumerable<DocumentoFiscalDescarregamentoDto> dtos)
        {
            var collection = dtos.ToListEmptyWhenNull();

            // An empty list returns Enumerable.Empty, so callers get a sequence and not null.
            if (!collection.Any())
                return Enumerable.Empty<DocumentoFiscalDescarregamento>();

            // Deferred as well, so each enumeration makes new domain documents through the
            // factory.
            return collection.Select(Morfar);
        }
    }
}
