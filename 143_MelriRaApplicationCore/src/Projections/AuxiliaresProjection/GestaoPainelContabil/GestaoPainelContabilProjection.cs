using System.Linq;
using MelriRa.Application.Main.Dto.Auxiliares.GestaoPainelContabil;
using MelriRa.Domain.Main.Aggregates.ZenrizoContabil;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection.GestaoPainelContabil
{
    public static class GestaoPainelContabilProjection
    {
        /// <summary>
        /// When IsNull reports true, the method returns an ObjetoZenrizoContabilDtoNull, a subtype
        /// of the return type, so callers receive an object rather than null.
        /// </summary>
        public static ObjetoZenrizoContabilDto ProjectedAsDto(this ObjetoZenrizoContabil objetoZenrizoContabil)
        {
            if (objetoZenrizoContabil.IsNull())
            {
                return new ObjetoZenrizoContabilDtoNull();
            }

            var dto = new ObjetoZenrizoContabilDto
            {
                Sincronizado = objetoZenrizoContabil.Sincronizado,
                Referencia = objetoZenrizoContabil.Referencia.ToString(),
                Numero = objetoZenrizoContabil.Numero,
                Data = objetoZenrizoContabil.Data,
                Modelo = objetoZenrizoContabil.Modelo.ToStringEmptyWhenNull(),
                StatusObjetoZenrizoContabil = objetoZenrizoContabil.StatusObjetoZenrizoContabil
            };

            objetoZenrizoContabil.ToDo<MovimentacaoSincronizacaoZenrizoContabil>(x => { dto.ChaveAcesso = x.ChaveAcesso.ToStringEmptyWhenNull(); });
            objetoZenrizoContabil.ToDo<ConhecimentoTransporteEletronicoSincronizacaoZenrizoContabil>(x => { dto.ChaveAcesso = x.ChaveAcesso.ToStringEmptyWhenNull(); });
            objetoZenrizoContabil.ToDo<ManifestoEletronicoDocumentoFiscalSincronizacaoZenrizoContabil>(x => { dto.ChaveAcesso = x.ChaveAcesso.ToStringEmptyWhenNull(); });

            return dto;
        }

        /// <summary>
        /// Non-empty input yields a deferred Select over ProjectedAsDto, which runs again on each
        /// enumeration. Empty input yields an empty List of the placeholder type, exposed through
        /// IEnumerable covariance, so the result has no elements but is never null.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<ObjetoZenrizoContabilDto> ProjectedAsCollectionDto(this System.Collections.Generic.IEnumerable<ObjetoZenrizoContabil> objetoZenrizoContabils)
        {
            var collection = objetoZenrizoContabils.ToListEmptyWhenNull();
            if (collection.Any())
            {
                return collection.Select(ProjectedAsDto);
            }
            System.Collections.Generic.IEnumerable<ObjetoZenrizoContabilDto> result = new System.Collections.Generic.List<ObjetoZenrizoContabilDtoNull>();
            return result;
        }

        /// <summary>
        /// A missing file yields an ArquivoZenrizoContabilDtoNull. TipoToText comes from
        /// RetornarDescricao, and the raw Tipo is kept alongside it.
        /// </summary>
        public static ArquivoZenrizoContabilDto ProjectedAsDto(this ArquivoZenrizoContabil arquivoZenrizoContabil)
        {
            if (arquivoZenrizoContabil.IsNull())
            {
                return new ArquivoZenrizoContabilDtoNull();
            }

            var dto = new ArquivoZenrizoContabilDto
            {
                Data = arquivoZenrizoContabil.Data,
                Tipo = arquivoZenrizoContabil.Tipo,
                NomeArquivo = arquivoZenrizoContabil.NomeArquivo.ToStringEmptyWhenNull(),
                NomeUsuario = arquivoZenrizoContabil.NomeUsuario.ToStringEmptyWhenNull(),
                TipoToText =  arquivoZenrizoContabil.Tipo.RetornarDescricao()
            };

            return dto;
        }

        /// <summary>
        /// This follows the same shape as the object collection: a lazy projection for non-empty
        /// input, otherwise an empty placeholder-typed list.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<ArquivoZenrizoContabilDto> ProjectedAsCollectionDto(this System.Collections.Generic.IEnumerable<ArquivoZenrizoContabil> arquivoZenrizoContabils)
        {
            var collection = arquivoZenrizoContabils.ToListEmptyWhenNull();
            if (collection.Any())
            {
                return collection.Select(ProjectedAsDto);
            }
            System.Collections.Generic.IEnumerable<ArquivoZenrizoContabilDto> result = new System.Collections.Generic.List<ArquivoZenrizoContabilDtoNull>();
            return result;
        }
    }
}
