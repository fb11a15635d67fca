/*
 * Converts referenced documents (DocumentoReferenciado) to and from DocumentoReferenciadoDto, one
 * at a time and as deferred collections. On the way out, Serie, Numero and Subserie become strings
 * through ToStringEmptyWhenNull. On the way back, they go through IsEmptyUseNull. Valor and
 * DataEmissao are copied as they are in both directions.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MainDto = MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ConhecimentosTransporteEletronicoTransporte
{
    /// <summary>
    /// documento referenciado projecao
    /// </summary>
    public static class DocumentoReferenciadoProjection
    {
        /// <summary>
        /// documento referenciado projecao
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static MainDto.DocumentoReferenciadoDto ProjectedAsDto(this DocumentoReferenciado obj)
        {
            // A null entity gives a DTO with default values, so this method never returns null.
            if (!obj.IsNull())
            {
                return new MainDto.DocumentoReferenciadoDto()
                {
                    Valor = obj.Valor,
                    DataEmissao = obj.DataEmissao,
                    Serie = obj.Serie.ToStringEmptyWhenNull(),
                    Numero = obj.Numero.ToStringEmptyWhenNull(),
                    Subserie = obj.Subserie.ToStringEmptyWhenNull()
                };
            }
            return new MainDto.DocumentoReferenciadoDto();
        }

        /// <summary>
        /// documento referenciado projecao
        /// </summary>
        /// <param name="objs"></param>
        /// <returns></returns>
        public static IEnumerable<MainDto.DocumentoReferenciadoDto> ProjectedAsCollectionDto(this IEnumerable<DocumentoReferenciado> objs)
        {
            // The sequence is first turned into a list, so a null input becomes empty and the
            // method returns Enumerable.Empty. Otherwise the Select runs lazily, every time the
            // result is enumerated.
            var documentoReferenciado = objs.ToListEmptyWhenNull();
            if (!documentoReferenciado.Any()) return System.Linq.Enumerable.Empty<MainDto.DocumentoReferenciadoDto>();
            return documentoReferenciado.Select(s => s.ProjectedAsDto());
        }

        /// <summary>
        /// documento referenciado projecao
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        public static DocumentoReferenciado Morfar(this MainDto.DocumentoReferenciadoDto dto)
        {
            // Unlike ProjectedAsDto, this method has no null check: dto's members are read
            // directly, so dto must not be null. MorfarCollection passes every list element to
            // this method.
            return DocumentoReferenciado
                        .Criar()
                        .ComDataEmissao(dto.DataEmissao)
                        .ComNumero(dto.Numero.IsEmptyUseNull())
                        .ComSerie(dto.Serie.IsEmptyUseNull())
                        .ComSubserie(dto.Subserie.IsEmptyUseNull())
                        .ComValor(dto.Valor);
        }


        /// <summary>
        /// documento referenciado projecao
        /// </summary>
        /// <param name="dtos"></param>
        /// <returns></returns>
        public static IEnumerable<DocumentoReferenciado> MorfarCollection(this IEnumerable<MainDto.DocumentoReferenciadoDto> dtos)
        {
            // Same pattern as ProjectedAsCollectionDto: null or empty input gives an empty
            // sequence, and otherwise each element is converted lazily on enumeration.
            var dto = dtos.ToListEmptyWhenNull();
            if (!dto.Any()) return System.Linq.Enumerable.Empty<DocumentoReferenciado>();
            return dto.Select(s => s.Morfar());
        }
    }
}
