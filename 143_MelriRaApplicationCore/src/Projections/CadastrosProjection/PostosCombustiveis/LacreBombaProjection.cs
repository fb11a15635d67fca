/*
 * Maps pump seals between LacreBomba entities and LacreBombaDto objects, carrying only Numero and
 * DataAplicacao. BombaProjection calls the collection methods for a pump's Lacres. A null seal
 * becomes a LacreBombaDtoNull, and a LacreBombaDtoNull becomes null.
 */
using MelriRa.Application.Main.Dto.Cadastros.PostosCombustiveis;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.PostosCombustiveis
{
    public static class LacreBombaProjection
    {
        public static LacreBombaDto ProjectedAsDto(this LacreBomba lacre)
        {
            // The DTO is built directly, without EntityProjection, so Id and Ativo are not copied.
            // A null Numero becomes an empty string.
            return HelperObject.IsNull(lacre) ?
                new LacreBombaDtoNull() as LacreBombaDto :
                new LacreBombaDto()
                {
                    Numero = lacre.Numero.ToStringEmptyWhenNull(),
                    DataAplicacao = lacre.DataAplicacao
                };
        }

        public static IEnumerable<LacreBombaDto> ProjectedAsCollectionDto(this IEnumerable<LacreBomba> lacres)
        {
            var lacresList = lacres.ToListEmptyWhenNull();
            // The query is deferred. An empty LacreBombaDtoNull sequence is accepted as
            // IEnumerable<LacreBombaDto> through covariance.
            return lacresList.Any() ?
                from lacre in lacresList
                select
                    lacre.ProjectedAsDto() :
                Enumerable.Empty<LacreBombaDtoNull>();
        }

        public static LacreBomba Morfar(this LacreBombaDto lacre)
        {
            // Only DataAplicacao and Numero are set on the builder before Criar.
            return lacre.Is<LacreBombaDtoNull>() ?
                   null as LacreBomba :
                   FluentFactory<LacreBombaBuilder>.Init()
                         .SetarDataAplicacao(lacre.DataAplicacao)
                         .SetarNumero(lacre.Numero)
                         .Criar();
        }

        public static IEnumerable<LacreBomba> MorfarCollection(this IEnumerable<LacreBombaDto> lacres)
        {
            var lacresList = lacres.ToListEmptyWhenNull();
            // The query is deferred, so each enumeration builds new LacreBomba entities.
            return lacresList.Any() ?
                   from lacre in lacresList
                   select
                      lacre.Morfar() :
                  Enumerable.Empty<LacreBomba>();
        }
    }
}
