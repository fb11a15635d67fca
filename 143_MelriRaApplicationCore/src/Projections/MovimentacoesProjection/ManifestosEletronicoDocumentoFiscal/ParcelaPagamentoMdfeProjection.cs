/*
 * Maps payment installments between ParcelaPagamentoMdfe and ParcelaPagamentoMdfeDto, copying
 * Valor, Numero, Vencimento and AVista in each direction. PagamentoMdfeProjection uses the
 * collection methods for its Parcelas list.
 */
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ManifestosEletronicoDocumentoFiscal
{
    public static class ParcelaPagamentoMdfeProjection
    {
        /// <summary>
        /// There is no null check, so each entity passed in must be non-null, including each item
        /// of a collection.
        /// </summary>
        public static ParcelaPagamentoMdfeDto ProjectedAsDto(this ParcelaPagamentoMdfe obj)
        {
            return new ParcelaPagamentoMdfeDto
            {
                Valor = obj.Valor,
                Numero = obj.Numero,
                Vencimento = obj.Vencimento,
                AVista = obj.AVista
            };
        }

        public static IEnumerable<ParcelaPagamentoMdfeDto> ProjectedAsCollectionDto(this IEnumerable<ParcelaPagamentoMdfe> objs)
        {
            var list = objs.ToListEmptyWhenNull();
            if (!list.Any())
                return Enumerable.Empty<ParcelaPagamentoMdfeDto>();

            return list.Select(ProjectedAsDto);
        }

        /// <summary>
        /// Same precondition as ProjectedAsDto: the DTO is read directly. A Parcelas collection
        /// holding a null DTO fails only when the deferred sequence is enumerated.
        /// </summary>
        public static ParcelaPagamentoMdfe Morfar(this ParcelaPagamentoMdfeDto dto)
        {
            return ParcelaPagamentoMdfe.Criar()
                .ComNumero(dto.Numero)
                .ComAVista(dto.AVista)
                .ComValor(dto.Valor)
                .ComVencimento(dto.Vencimento);
        }

        public static IEnumerable<ParcelaPagamentoMdfe>
            MorfarCollection(this IEnumerable<ParcelaPagamentoMdfeDto> dtos)
        {
            var list = dtos.ToListEmptyWhenNull();
            // Empty input gives an empty sequence, which is what PagamentoMdfe.ComParcelas then
            // receives.
            if (!list.Any())
                return Enumerable.Empty<ParcelaPagamentoMdfe>();

            return list.Select(Morfar);
        }
    }
}
