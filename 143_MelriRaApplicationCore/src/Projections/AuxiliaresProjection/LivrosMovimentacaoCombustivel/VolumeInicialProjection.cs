/*
 * Builds the initial-volume DTO for a company's tanks and converts it back to a VolumeInicial.
 * When no VolumeInicial exists, a DTO is still produced, dated today, with its Tanques projected
 * from the tank list alone. When one exists, its TanquesVolume are projected against that same
 * tank list. Morfar parses the company reference with ObjectId.Parse and rebuilds the object
 * through VolumeInicialBuilder.
 */
using MelriRa.Application.Main.Dto.Auxiliares.LivrosMovimentacaoCombustivel;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.LivrosMovimentacaoCombustivel;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;
using System;
using System.Collections.Generic;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection.LivrosMovimentacaoCombustivel
{
    public static class VolumeInicialProjection
    {
        /// <summary>
        /// Each field combines ?. with ?? so that a null volumeInicial falls back: Id becomes an
        /// empty string and Data becomes DateTime.Today. The Tanques fallback to tanquesEmpresa
        /// also applies when projecting TanquesVolume itself returns null.
        /// </summary>
        public static VolumeDto ProjectedAsDto(this VolumeInicial volumeInicial, IEnumerable<Tanque> tanques)
        {
            var tanquesEmpresa = tanques.ToListEmptyWhenNull();

            var volumeInicialDto = new VolumeDto
            {
                Id = volumeInicial?.Id.ToStringEmptyWhenDefault() ?? string.Empty,
                Data = volumeInicial?.Data ?? DateTime.Today,
                Tanques = volumeInicial?.TanquesVolume.ProjectedAsCollectionDto(tanquesEmpresa)
                          ?? tanquesEmpresa.ProjectedAsCollectionDto()
            };

            return volumeInicialDto;
        }

        public static VolumeInicial Morfar(this VolumeDto volumeInicialDto, string empresaReferencia)
        {
            if (volumeInicialDto.Is<VolumeDtoNull>()) return null;
            // ObjectId.Parse throws for a string that is not a valid ObjectId, unlike the
            // TryParseReferencia used in InternacaoProjection, so callers must pass a well-formed
            // empresaReferencia.
            return FluentFactory<VolumeInicialBuilder>.Init()
                                  .SetarData(volumeInicialDto.Data)
                                  .SetarEmpresaReferencia(ObjectId.Parse(empresaReferencia))
                                  .SetarTanquesVolume(volumeInicialDto.Tanques.MorfarCollection())
                                  .Build();
        }
    }
}
