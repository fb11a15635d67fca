/*
 * Translates medical reports between RelatoMedico and RelatoMedicoDto, one at a time or as
 * sequences. A missing RelatoMedico projects to a RelatoMedicoDtoNull, and a RelatoMedicoDtoNull
 * morphs back to null, so null entities and null DTOs correspond. The sequence methods defer their
 * work through Select, so each report is converted only as the caller enumerates the result.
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
    public static class RelatoMedicoProjection
    {
        /// <summary>
        /// The null check comes first, so the property reads below only run on an existing report.
        /// </summary>
        public static RelatoMedicoDto ProjectedAsDto(this RelatoMedico relatoMedico)
        {
            if (relatoMedico.IsNull())
            {
                return new RelatoMedicoDtoNull();
            }

            // Text fields become empty strings when null, and DataHora is copied unchanged,
            // matching the field set that Morfar passes back to the factory.
            if (!relatoMedico.IsNull())
                return new RelatoMedicoDto
                {
                    DataHora = relatoMedico.DataHora,
                    Resumo = relatoMedico.Resumo.ToStringEmptyWhenNull(),
                    Descricao = relatoMedico.Descricao.ToStringEmptyWhenNull(),
                    Usuario = relatoMedico.Usuario.ToStringEmptyWhenNull()
                };
            return new RelatoMedicoDtoNull();
        }

        /// <summary>
        /// The factory receives DataHora, Resumo, Descricao and Usuario in that order, and Criar
        /// returns the rebuilt RelatoMedico. A RelatoMedicoDtoNull instead yields null.
        /// </summary>
        public static RelatoMedico Morfar(this RelatoMedicoDto relatoMedicoDto)
        {
            if (!relatoMedicoDto.Is<RelatoMedicoDtoNull>())
            {
                return FluentFactory<RelatoMedicoFactory>
                    .Init()
                    .SetarDataHora(relatoMedicoDto.DataHora)
                    .SetarResumo(relatoMedicoDto.Resumo)
                    .SetarDescricao(relatoMedicoDto.Descricao)
                    .SetarUsuario(relatoMedicoDto.Usuario)
                    .Criar();
            }
            return null;
        }

        public static IEnumerable<RelatoMedico> MorfarCollection(this IEnumerable<RelatoMedicoDto> relatosMedicosDto)
        {
            // The list is built only to test for items. Mapping then reads relatosMedicosDto
            // itself, so a non-empty source is enumerated again when the result is consumed.
            if (relatosMedicosDto.ToListEmptyWhenNull().Any())
            {
                return
                    relatosMedicosDto.Select(entradaDto => entradaDto.Morfar());
            }
            return Enumerable.Empty<RelatoMedico>();
        }

        public static IEnumerable<RelatoMedicoDto> ProjectedAsCollectionDto(this IEnumerable<RelatoMedico> relatosMedicos)
        {
            var entradas = relatosMedicos.ToListEmptyWhenNull();
            if (entradas.Any())
            {
                return
                    entradas
                        .Select(relatoMedico => relatoMedico.ProjectedAsDto());
            }
            // Empty or null input gives an empty list of RelatoMedicoDtoNull, usable as
            // IEnumerable<RelatoMedicoDto> because that interface is covariant.
            IEnumerable<RelatoMedicoDto> list = new List<RelatoMedicoDtoNull>();
            return list;
        }
    }
}
