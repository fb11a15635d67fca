/*
 * Converts previous-document records (DocumentoAnterior) to and from DocumentoAnteriorDto, one at
 * a time and as collections. The issuer is handled by the PessoaHistorico projections in both
 * directions. The two directions treat null differently: projecting a null entity to a DTO gives
 * an empty DTO, while converting a null DTO back gives null.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.PessoasHistorico;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MainDto = MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ConhecimentosTransporteEletronicoTransporte
{
    /// <summary>
    /// documento anterior projecao
    /// </summary>
    public static class DocumentoAnterioresProjection
    {
        /// <summary>
        /// documento anterior projecao
        /// </summary>
        /// <param name="documentoAnterior"></param>
        /// <returns></returns>
        public static MainDto.DocumentoAnteriorDto ProjectedAsDto(this DocumentoAnterior documentoAnterior)
        {
            // A null entity gives an empty DTO rather than null, so this method never returns
            // null.
            if (!documentoAnterior.IsNull())
            {
                return new MainDto.DocumentoAnteriorDto()
                {
                    ChaveAcesso = documentoAnterior.ChaveAcesso.ToStringEmptyWhenNull(),
                    Emissor = documentoAnterior.Emissor.ProjectedPessoaHistoricoAsDto()
                };
            }
            return new MainDto.DocumentoAnteriorDto();
        }

        /// <summary>
        /// documento anterior projecao
        /// </summary>
        /// <param name="documentosAnteriores"></param>
        /// <returns></returns>
        public static IEnumerable<MainDto.DocumentoAnteriorDto> ProjectedAsCollectionDto(this IEnumerable<DocumentoAnterior> documentosAnteriores)
        {
            // The input is copied into a list first, so a null sequence becomes an empty one, and
            // the Any check below does not enumerate the original source.
            var documentoAnterior = documentosAnteriores.ToListEmptyWhenNull();
            if (!documentoAnterior.Any()) return System.Linq.Enumerable.Empty<MainDto.DocumentoAnteriorDto>();

            // Select is deferred: each DTO is built when the result is enumerated, and enumerating
            // the result again projects the items again.
            return documentoAnterior.Select(ProjectedAsDto);
        }

        /// <summary>
        /// documento anterior projecao
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        public static DocumentoAnterior Morfar(this MainDto.DocumentoAnteriorDto dto)
        {
            // A null DTO maps to null, not to an empty entity. In MorfarCollection, a null entry
            // in the list therefore becomes a null element.
            if (!dto.IsNull())
            {
                // Emissor is converted through MorfarPessoaHistorico before Build assembles the
                // entity.
                return DocumentoAnterior
              .Criar()
              .ComChaveAcesso(dto.ChaveAcesso)
              .ComEmissor(dto.Emissor.MorfarPessoaHistorico())
              .Build();
            }
            return null;
        }

        /// <summary>
        /// documento anterior projecao
        /// </summary>
        /// <param name="dtos"></param>
        /// <returns></returns>
        public static IEnumerable<DocumentoAnterior> MorfarCollection(this IEnumerable<MainDto.DocumentoAnteriorDto> dtos)
        {
            // A null or empty input gives Enumerable.Empty; otherwise each DTO is converted lazily
            // as the result is enumerated.
            var documentoAnterior = dtos.ToListEmptyWhenNull();
            if (!documentoAnterior.Any()) return System.Linq.Enumerable.Empty<DocumentoAnterior>();
            return documentoAnterior.Select(Morfar);
        }
    }
}
