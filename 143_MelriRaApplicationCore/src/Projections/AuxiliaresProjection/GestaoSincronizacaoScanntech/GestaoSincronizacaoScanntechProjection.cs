using System.Linq;
using MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoScanntech;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.Scanntech;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;


namespace MelriRa.Application.Core.Projections.AuxiliaresProjection.GestaoSincronizacaoScanntech
{
    public static class GestaoSincronizacaoScanntechProjection
    {
        public static ObjetoSincronizacaoScanntechDto ProjectedAsDto(this ObjetoScanntechBase objetoScanntechBase)
        {
            if (objetoScanntechBase.IsNull())
            {
                return new ObjetoSincronizacaoScanntechDtoNull();
            }

            // Id uses ToStringEmptyWhenDefault rather than ToString, the same form used for
            // Referencia below.
            var dto = new ObjetoSincronizacaoScanntechDto
            {
                Id = objetoScanntechBase.Id.ToStringEmptyWhenDefault(),
                Sincronizado = objetoScanntechBase.Sincronizado,
                Data = objetoScanntechBase.Data,
                NumeroPdv = objetoScanntechBase.NumeroPdv
            };

            // When this callback does not run, Referencia, Cancelada, Total, Numero and
            // MensagemErro keep the DTO's defaults.
            objetoScanntechBase.ToDo<MovimentacaoSincronizacaoScanntech>(x => {
                dto.Referencia = x.Referencia.ToStringEmptyWhenDefault();
                dto.Cancelada = x.Cancelada;
                dto.Total = x.Total;
                dto.Numero = x.Numero;
                dto.MensagemErro = x.MensagemErro.ToStringEmptyWhenNull();
            });            

            return dto;
        }

        public static IEnumerable<ObjetoSincronizacaoScanntechDto> ProjectedAsCollectionDto(this IEnumerable<ObjetoScanntechBase> objetosSincronizacoesScanntech)
        {
            // Empty input returns an empty placeholder-typed list. The non-empty branch is a
            // deferred Select over ProjectedAsDto.
            var collection = objetosSincronizacoesScanntech.ToListEmptyWhenNull();
            if (collection.Any())
            {
                return collection.Select(ProjectedAsDto);
            }
            IEnumerable<ObjetoSincronizacaoScanntechDto> result = new List<ObjetoSincronizacaoScanntechDtoNull>();
            return result;
        }
    }
}
