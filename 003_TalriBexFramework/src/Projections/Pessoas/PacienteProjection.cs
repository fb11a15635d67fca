/*
 * Projects a framework Paciente model to the domain Paciente. Null is returned when the
 * Is<PacienteNull>() check succeeds or the caller's tipoPaciente flag is false.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.Pessoas.Objects;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Infrastructure.Crosscutting;

namespace TalriBex.Framework.Projections.Pessoas
{
    public static class PacienteProjection
    {
        public static MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Paciente Morfar(this TalriBex.Framework.Models.Cadastros.Pessoas.Objects.Paciente paciente, bool tipoPaciente)
        {
            if (!paciente.Is<PacienteNull>())
            {
                if (tipoPaciente)
                {
                    // No fields of paciente are copied; the input only decides whether the factory
                    // is called.
                    return FluentFactory<PacienteFactory>.Init()
                           .Criar();
                }
            }

            return null;
        }
    }
}
