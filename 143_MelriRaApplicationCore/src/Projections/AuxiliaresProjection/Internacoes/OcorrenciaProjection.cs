/*
 * Maps incident records between the Ocorrencia domain type and OcorrenciaDto, singly or in
 * sequences. A missing entity is represented on the DTO side by an OcorrenciaDtoNull. That null
 * DTO turns back into a null entity, so a morphed sequence can hold nulls wherever null DTOs
 * appeared. The sequence methods use deferred Select calls, so no conversion happens until the
 * caller enumerates the result.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Auxiliares.Internacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Internacoes;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection.Internacoes
{
    public static class OcorrenciaProjection
    {
        /// <summary>
        /// DataHora is copied unchanged. Resumo, Descricao and Usuario become empty strings when
        /// null, so the DTO never carries null text for them.
        /// </summary>
        public static OcorrenciaDto ProjectedAsDto(this Ocorrencia ocorrencia)
        {
            if (ocorrencia.IsNull())
            {
                return new OcorrenciaDtoNull();
            }

            if (!ocorrencia.IsNull())
                return new OcorrenciaDto
                {
                    DataHora = ocorrencia.DataHora,
                    Resumo = ocorrencia.Resumo.ToStringEmptyWhenNull(),
                    Descricao = ocorrencia.Descricao.ToStringEmptyWhenNull(),
                    Usuario = ocorrencia.Usuario.ToStringEmptyWhenNull()
                };
            return new OcorrenciaDtoNull();
        }

        /// <summary>
        /// Only a non-null DTO reaches the factory. Its four fields are set in turn before Criar
        /// builds the Ocorrencia.
        /// </summary>
        public static Ocorrencia Morfar(this OcorrenciaDto ocorrenciaDto)
        {
            if (!ocorrenciaDto.Is<OcorrenciaDtoNull>())
            {
                return FluentFactory<OcorrenciaFactory>
                    .Init()
                    .SetarDataHora(ocorrenciaDto.DataHora)
                    .SetarResumo(ocorrenciaDto.Resumo)
                    .SetarDescricao(ocorrenciaDto.Descricao)
                    .SetarUsuario(ocorrenciaDto.Usuario)
                    .Criar();
            }
            return null;
        }

        public static IEnumerable<Ocorrencia> MorfarCollection(this IEnumerable<OcorrenciaDto> ocorrenciasDto)
        {
            // A null input counts as empty here and yields Enumerable.Empty. A non-empty input is
            // mapped lazily from the original sequence, not from the temporary list.
            if (ocorrenciasDto.ToListEmptyWhenNull().Any())
            {
                return
                    ocorrenciasDto.Select(entradaDto => entradaDto.Morfar());
            }
            return Enumerable.Empty<Ocorrencia>();
        }

        public static IEnumerable<OcorrenciaDto> ProjectedAsCollectionDto(this IEnumerable<Ocorrencia> ocorrencias)
        {
            var entradas = ocorrencias.ToListEmptyWhenNull();
            if (entradas.Any())
            {
                return
                    entradas
                        .Select(ocorrencia => ocorrencia.ProjectedAsDto());
            }
            // With nothing to project, an empty list typed as the DTO sequence is returned instead
            // of null.
            IEnumerable<OcorrenciaDto> list = new List<OcorrenciaDtoNull>();
            return list;
        }
    }
}
