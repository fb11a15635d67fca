/*
 * Converts a Paciente, which carries only its optical information records, to PacienteDto and
 * back. PacienteDtoNull stands for an absent patient in both directions.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas
{
    public static class PacienteProjection
    {
        public static PacienteDto ProjectedAsDto(this Paciente paciente)
        {
            if (paciente.IsNotNull())
            {
                PacienteDto pacienteDto = new PacienteDto
                {
                    InformacoesOticas = paciente.InformacaoOtica.ProjectedAsCollectionDto()
                };
                return pacienteDto;
            }
            return new PacienteDtoNull();
        }

        public static Paciente Morfar(this PacienteDto pacienteDto)
        {
            // The optical records are converted back with MorfarCollection before PacienteFactory
            // builds the entity, and Criar closes the chain.
            return !pacienteDto.Is<PacienteDtoNull>()
                        ? FluentFactory<PacienteFactory>.Init()
                                .SetarInformacoesOticas(pacienteDto.InformacoesOticas.MorfarCollection())
                                .Criar()
                        : null;
        }
    }
}
