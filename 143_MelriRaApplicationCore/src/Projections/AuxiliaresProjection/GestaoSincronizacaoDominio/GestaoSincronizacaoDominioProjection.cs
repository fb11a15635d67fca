using System.Linq;
using MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoDominio;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.ZenrizoDominio;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection.GestaoSincronizacaoDominio
{
    public static class GestaoSincronizacaoDominioProjection
    {
        /// <summary>
        /// A record flagged by HelperObject.IsNull yields an ObjetoZenrizoDominioDtoNull instead of
        /// null, and its properties are never read.
        /// </summary>
        public static ObjetoZenrizoDominioDto ProjectedAsDto(this ObjetoZenrizoDominio objetoZenrizoDominio)
        {
            if (HelperObject.IsNull(objetoZenrizoDominio))
                return new ObjetoZenrizoDominioDtoNull();

            // The status enum reaches the DTO twice: once as the raw StatusObjetoZenrizoDominio
            // value and once as its HelperEnum.RetornarDescricao text, which passes through
            // ToStringEmptyWhenNull.
            var objetoZenrizoDto = new ObjetoZenrizoDominioDto
            {
                Id = objetoZenrizoDominio.Id.ToStringEmptyWhenDefault(),
                Sincronizado = objetoZenrizoDominio.Sincronizado,

                IdDominio = objetoZenrizoDominio.IdDominio.ToStringEmptyWhenNull(),
                CodigoStatus = objetoZenrizoDominio.CodigoStatus.ToStringEmptyWhenNull(),
                DescricaoStatus = objetoZenrizoDominio.DescricaoStatus.ToStringEmptyWhenNull(),
                StatusObjetoZenrizoDominioToText = HelperEnum.RetornarDescricao(objetoZenrizoDominio.StatusObjetoZenrizoDominio).ToStringEmptyWhenNull(),
                StatusObjetoZenrizoDominio = objetoZenrizoDominio.StatusObjetoZenrizoDominio,
                CodigoStatusApi = objetoZenrizoDominio.CodigoStatusApi.ToStringEmptyWhenNull(),
                DescricaoStatusApi = objetoZenrizoDominio.DescricaoStatusApi.ToStringEmptyWhenNull(),
                Data = objetoZenrizoDominio.Data
            };

            objetoZenrizoDominio.ToDo<MovimentacaoSincronizacaoZenrizoDominio>(x =>
            {
                objetoZenrizoDto.Referencia = x.Referencia.ToStringEmptyWhenDefault();
                objetoZenrizoDto.Numero = x.Numero;
                objetoZenrizoDto.Modelo = x.Modelo.ToStringEmptyWhenNull();
                objetoZenrizoDto.ChaveAcesso = x.ChaveAcesso.ToStringEmptyWhenNull();
            });

            objetoZenrizoDominio.ToDo<ConhecimentoTransporteEletronicoSincronizacaoZenrizoDominio>(x =>
            {
                objetoZenrizoDto.Referencia = x.Referencia.ToStringEmptyWhenDefault();
                objetoZenrizoDto.Numero = x.Numero;
                objetoZenrizoDto.Modelo = x.Modelo.ToStringEmptyWhenNull();
                objetoZenrizoDto.ChaveAcesso = x.ChaveAcesso.ToStringEmptyWhenNull();
            });

            objetoZenrizoDominio.ToDo<ManifestoEletronicoDocumentoFiscalSincronizacaoZenrizoDominio>(x =>
            {
                objetoZenrizoDto.Referencia = x.Referencia.ToStringEmptyWhenDefault();
                objetoZenrizoDto.Numero = x.Numero;
                objetoZenrizoDto.Modelo = x.Modelo.ToStringEmptyWhenNull();
                objetoZenrizoDto.ChaveAcesso = x.ChaveAcesso.ToStringEmptyWhenNull();
            });

            return objetoZenrizoDto;
        }

        /// <summary>
        /// The list is materialized once and the Select over it runs lazily, so each enumeration
        /// builds new DTOs. Flagged elements become ObjetoZenrizoDominioDtoNull entries.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<ObjetoZenrizoDominioDto> ProjectedAsCollectionDto(this System.Collections.Generic.IEnumerable<ObjetoZenrizoDominio> objetosZenrizoDominio)
        {
            var objetosZenrizoDominioToList = objetosZenrizoDominio.ToListEmptyWhenNull();
            if (objetosZenrizoDominioToList.Any())
                return objetosZenrizoDominioToList.Select(ProjectedAsDto);

            // With no items, an empty List of the null-object type is returned, and IEnumerable<T>
            // covariance lets it pass as a sequence of ObjetoZenrizoDominioDto.
            System.Collections.Generic.IEnumerable<ObjetoZenrizoDominioDto> objetoZenrizoDto = new System.Collections.Generic.List<ObjetoZenrizoDominioDtoNull>();
            return objetoZenrizoDto;
        }
    }
}
