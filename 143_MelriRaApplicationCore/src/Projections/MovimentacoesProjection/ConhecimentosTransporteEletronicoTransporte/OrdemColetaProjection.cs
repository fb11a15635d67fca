/*
 * Converts between the OrdemColeta domain entity and OrdemColetaDto in both directions, for single
 * items and for sequences. ProjectedAsDto copies each field onto a new DTO and sends the string
 * fields through ToStringEmptyWhenNull. When the entity fails the IsNull check it returns an empty
 * DTO rather than null. Morfar goes the other way through the entity's Criar/Com.../Build chain
 * and returns null for a missing DTO. The collection methods normalize their input with
 * ToListEmptyWhenNull and reuse the single-item methods.
 */
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ConhecimentosTransporteEletronicoTransporte
{
    public static class OrdemColetaProjection
    {
        public static OrdemColetaDto ProjectedAsDto(this OrdemColeta ordemColeta)
        {
            if (!ordemColeta.IsNull())
            {
                return new OrdemColetaDto()
                {
                    Serie = ordemColeta.Serie.ToStringEmptyWhenNull(),
                    Numero = ordemColeta.Numero,
                    Cnpj = ordemColeta.Cnpj.ToStringEmptyWhenNull(),
                    DataEmissao = ordemColeta.DataEmissao,
                    Ie = ordemColeta.Ie.ToStringEmptyWhenNull(),
                    CodigoInterno = ordemColeta.CodigoInterno.ToStringEmptyWhenNull(),
                    Telefone = ordemColeta.Telefone.ToStringEmptyWhenNull(),
                    Uf = ordemColeta.Uf.ToStringEmptyWhenNull()
                };
            }

            // Unlike Morfar, this path returns a usable object: a missing entity becomes an
            // OrdemColetaDto whose properties keep their default values.
            return new OrdemColetaDto();
        }

        public static IEnumerable<OrdemColetaDto> ProjectedAsCollectionDto(this IEnumerable<OrdemColeta> ordensColeta)
        {
            var ordensColetaList = ordensColeta.ToListEmptyWhenNull();

            // A null or empty input short-circuits to Enumerable.Empty, so callers receive a
            // sequence they can enumerate without a null check.
            if (!ordensColetaList.Any())
                return Enumerable.Empty<OrdemColetaDto>();

            // Select is deferred, so each ProjectedAsDto call runs only when the result is
            // enumerated, one DTO per list item in list order.
            return ordensColetaList.Select(ProjectedAsDto);
        }

        public static OrdemColeta Morfar(this OrdemColetaDto dto)
        {
            if (!dto.IsNull())
            {
                return OrdemColeta
                    .Criar()
                    .ComSerie(dto.Serie)
                    .ComNumero(dto.Numero)
                    .ComDataEmissao(dto.DataEmissao)
                    .ComCnpj(dto.Cnpj)
                    .ComCodigoInterno(dto.CodigoInterno)
                    .ComIe(dto.Ie)
                    .ComUf(dto.Uf)
                    .ComTelefone(dto.Telefone)
                    .Build();
            }

            return null;
        }

        public static IEnumerable<OrdemColeta> MorfarCollection(this IEnumerable<OrdemColetaDto> dtos)
        {
            var dtosList = dtos.ToListEmptyWhenNull();

            if (!dtosList.Any())
                return Enumerable.Empty<OrdemColeta>();

            return dtosList.Select(Morfar);
        }
    }
}
