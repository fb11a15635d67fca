/*
 * Converts medical prescriptions between PrescricaoMedica and PrescricaoMedicaDto, singly and as
 * sequences. Each conversion also maps the nested Execucoes collection through the collection
 * extensions for its element type. The Controle reference crosses as a string: HelperObjectId
 * parses it back on the way in. Missing entities become PrescricaoMedicaDtoNull, and that null DTO
 * becomes a null entity again. The sequence results are lazy, so the mapping runs only on
 * enumeration.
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
    public static class PrescricaoMedicaProjection
    {
        /// <summary>
        /// A null entity short-circuits to PrescricaoMedicaDtoNull, so the Execucoes projection
        /// below never runs on a missing prescription.
        /// </summary>
        public static PrescricaoMedicaDto ProjectedAsDto(this PrescricaoMedica prescricaoMedica)
        {
            if (prescricaoMedica.IsNull())
            {
                return new PrescricaoMedicaDtoNull();
            }

            // Non-string settings such as DataHora, TipoPrescricaoMedica, Intervalo, Dose,
            // Velocidade and Cancelada are copied as they stand. Medicamento, Procedimento,
            // Fluido, Suplemento and Usuario become empty strings when null. Controle becomes an
            // empty string when it holds its type's default value, and Execucoes is projected by
            // the ProjectedAsCollectionDto extension for its element type.
            if (!prescricaoMedica.IsNull())
                return new PrescricaoMedicaDto
                {
                    DataHora = prescricaoMedica.DataHora,
                    TipoPrescricaoMedica = prescricaoMedica.TipoPrescricaoMedica,
                    FrequenciaPrescricaoMedica = prescricaoMedica.FrequenciaPrescricaoMedica,
                    Intervalo = prescricaoMedica.Intervalo,
                    IntervaloFrequenciaPrescricaoMedica = prescricaoMedica.IntervaloFrequenciaPrescricaoMedica,
                    PorQuantoTempo = prescricaoMedica.PorQuantoTempo,
                    PorQuantoTempoPrescricaoMedica = prescricaoMedica.PorQuantoTempoPrescricaoMedica,
                    InicioProcedimento = prescricaoMedica.InicioProcedimento,
                    Medicamento = prescricaoMedica.Medicamento.ToStringEmptyWhenNull(),
                    Procedimento = prescricaoMedica.Procedimento.ToStringEmptyWhenNull(),
                    UnidadeMedicamentoPrescricaoMedica = prescricaoMedica.UnidadeMedicamentoPrescricaoMedica,
                    Dose = prescricaoMedica.Dose,
                    ViaPrescricaoMedica = prescricaoMedica.ViaPrescricaoMedica,
                    Fluido = prescricaoMedica.Fluido.ToStringEmptyWhenNull(),
                    EquipoPrescricaoMedica = prescricaoMedica.EquipoPrescricaoMedica,
                    UnidadeFluidoterapiaPrescricaoMedica = prescricaoMedica.UnidadeFluidoterapiaPrescricaoMedica,
                    Velocidade = prescricaoMedica.Velocidade,
                    VelocidadeFluidoterapiaPrescricaoMedica =
                        prescricaoMedica.VelocidadeFluidoterapiaPrescricaoMedica,
                    Suplemento = prescricaoMedica.Suplemento.ToStringEmptyWhenNull(),
                    Controle = prescricaoMedica.Controle.ToStringEmptyWhenDefault(),
                    Execucoes = prescricaoMedica.Execucoes.ProjectedAsCollectionDto(),
                    Cancelada = prescricaoMedica.Cancelada,
                    Usuario = prescricaoMedica.Usuario.ToStringEmptyWhenNull()
                };
            return new PrescricaoMedicaDtoNull();
        }

        public static PrescricaoMedica Morfar(this PrescricaoMedicaDto prescricaoMedicaDto)
        {
            if (!prescricaoMedicaDto.Is<PrescricaoMedicaDtoNull>())
            {
                // Every DTO field is passed to the factory in the same order as in the projection
                // above. Controle is rebuilt by HelperObjectId.TryParseReferencia, so the empty
                // string written for a default Controle is what that parser receives on the way
                // back. Execucoes are converted with MorfarCollection and added with
                // AdicionarExecucoes rather than set, and Criar is the last call.
                return FluentFactory<PrescricaoMedicaFactory>
                    .Init()
                    .SetarDataHora(prescricaoMedicaDto.DataHora)
                    .SetarTipoPrescricaoMedica(prescricaoMedicaDto.TipoPrescricaoMedica)
                    .SetarFrequenciaPrescricaoMedica(prescricaoMedicaDto.FrequenciaPrescricaoMedica)
                    .SetarIntervalo(prescricaoMedicaDto.Intervalo)
                    .SetarIntervaloFrequenciaPrescricaoMedica(prescricaoMedicaDto.IntervaloFrequenciaPrescricaoMedica)
                    .SetarPorQuantoTempo(prescricaoMedicaDto.PorQuantoTempo)
                    .SetarPorQuantoTempoPrescricaoMedica(prescricaoMedicaDto.PorQuantoTempoPrescricaoMedica)
                    .SetarInicioProcedimento(prescricaoMedicaDto.InicioProcedimento)
                    .SetarMedicamento(prescricaoMedicaDto.Medicamento)
                    .SetarProcedimento(prescricaoMedicaDto.Procedimento)
                    .SetarUnidadeMedicamentoPrescricaoMedica(prescricaoMedicaDto.UnidadeMedicamentoPrescricaoMedica)
                    .SetarDose(prescricaoMedicaDto.Dose)
                    .SetarViaPrescricaoMedica(prescricaoMedicaDto.ViaPrescricaoMedica)
                    .SetarFluido(prescricaoMedicaDto.Fluido)
                    .SetarEquipoPrescricaoMedica(prescricaoMedicaDto.EquipoPrescricaoMedica)
                    .SetarUnidadeFluidoterapiaPrescricaoMedica(
                        prescricaoMedicaDto.UnidadeFluidoterapiaPrescricaoMedica)
                    .SetarVelocidade(prescricaoMedicaDto.Velocidade)
                    .SetarVelocidadeFluidoterapiaPrescricaoMedica(
                        prescricaoMedicaDto.VelocidadeFluidoterapiaPrescricaoMedica)
                    .SetarSuplemento(prescricaoMedicaDto.Suplemento)
                    .SetarControle(HelperObjectId.TryParseReferencia(prescricaoMedicaDto.Controle))
                    .AdicionarExecucoes(prescricaoMedicaDto.Execucoes.MorfarCollection())
                    .SetarCancelada(prescricaoMedicaDto.Cancelada)
                    .SetarUsuario(prescricaoMedicaDto.Usuario)
                    .Criar();
            }
            // A PrescricaoMedicaDtoNull gives null, mirroring the PrescricaoMedicaDtoNull produced
            // for a missing entity.
            return null;
        }

        public static IEnumerable<PrescricaoMedica> MorfarCollection(
            this IEnumerable<PrescricaoMedicaDto> prescricoesMedicasDto)
        {
            // ToListEmptyWhenNull lets a null input count as empty and return Enumerable.Empty.
            // Otherwise each DTO is morphed lazily, and any null DTO in the sequence becomes a
            // null entry in the result.
            if (prescricoesMedicasDto.ToListEmptyWhenNull().Any())
            {
                return
                    prescricoesMedicasDto.Select(entradaDto => entradaDto.Morfar());
            }
            return Enumerable.Empty<PrescricaoMedica>();
        }

        public static IEnumerable<PrescricaoMedicaDto> ProjectedAsCollectionDto(
            this IEnumerable<PrescricaoMedica> prescricoesMedicas)
        {
            // The entities are gathered into a list first. The deferred Select below then reads
            // that list rather than the caller's sequence.
            var prescricoes = prescricoesMedicas.ToListEmptyWhenNull();
            if (prescricoes.Any())
            {
                return
                    prescricoes
                        .Select(prescricaoMedica => prescricaoMedica.ProjectedAsDto());
            }
            // An empty List<PrescricaoMedicaDtoNull> is returned as
            // IEnumerable<PrescricaoMedicaDto> through covariance, so callers receive an empty
            // sequence rather than null.
            IEnumerable<PrescricaoMedicaDto> list = new List<PrescricaoMedicaDtoNull>();
            return list;
        }
    }
}
