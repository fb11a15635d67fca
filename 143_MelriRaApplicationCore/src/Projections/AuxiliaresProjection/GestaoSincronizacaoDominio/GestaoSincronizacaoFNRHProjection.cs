/*
 * Extension methods project ObjetoFNRH records into ObjetoZenrizoFNRHDto, singly or as a sequence.
 * They follow the same null-object pattern as the other synchronization projections.
 */
using System.Linq;
using MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoFNRH;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.FNRH;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection.GestaoSincronizacaoDominio
{
    public static class GestaoSincronizacaoFNRHProjection
    {
        /// <summary>
        /// Copies fields one to one. DataInicial and DataFinal appear on the DTO as PeriodoInicio
        /// and PeriodoFim. Referencia is turned into text with ToString before the
        /// ToStringEmptyWhenNull helper is applied.
        /// </summary>
        public static ObjetoZenrizoFNRHDto ProjectedAsDto(this ObjetoFNRH objetoZenrizoDominio)
        {
            if (HelperObject.IsNull(objetoZenrizoDominio))
                return new ObjetoZenrizoFNRHDtoNull();

            var objetoZenrizoDto = new ObjetoZenrizoFNRHDto
            {
                Id = objetoZenrizoDominio.Id.ToStringEmptyWhenDefault(),
                Sincronizado = objetoZenrizoDominio.Sincronizado,

                IdFNRH = objetoZenrizoDominio.IdFNRH.ToStringEmptyWhenNull(),
                StatusFNRH = objetoZenrizoDominio.StatusFNRH.ToStringEmptyWhenNull(),
                Referencia = objetoZenrizoDominio.Referencia.ToString().ToStringEmptyWhenNull(),
                Numero = objetoZenrizoDominio.Numero,
                PeriodoInicio = objetoZenrizoDominio.DataInicial,
                PeriodoFim = objetoZenrizoDominio.DataFinal,
                Erro = objetoZenrizoDominio.Erro.ToStringEmptyWhenNull()
            };

            return objetoZenrizoDto;
        }

        /// <summary>
        /// Runs a lazy Select over a list that is materialized once. With no items, it returns an
        /// empty List of ObjetoZenrizoFNRHDtoNull, which covariance lets pass as a sequence of
        /// ObjetoZenrizoFNRHDto.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<ObjetoZenrizoFNRHDto> ProjectedAsCollectionDto(this System.Collections.Generic.IEnumerable<ObjetoFNRH> objetosZenrizoDominio)
        {
            var objetosZenrizoDominioToList = objetosZenrizoDominio.ToListEmptyWhenNull();
            if (objetosZenrizoDominioToList.Any())
                return objetosZenrizoDominioToList.Select(ProjectedAsDto);

            System.Collections.Generic.IEnumerable<ObjetoZenrizoFNRHDto> objetoZenrizoDto = new System.Collections.Generic.List<ObjetoZenrizoFNRHDtoNull>();
            return objetoZenrizoDto;
        }
    }
}
