/*
 * Wraps an AgendamentoDto in a form and, when constructed, adds one tab holding a new
 * RecorrenciaViewModel built from the form's Dto.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Agendamentos;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Infraestrutura.ViewModels.Recorrencia
{
    public class RecorrenciaFormulario : FormularioEntity<AgendamentoDto>
    {
        public RecorrenciaFormulario(AgendamentoDto agendamento) : base(agendamento)
        {
            AdicionarProjetarAbas(new RecorrenciaAbaViewModel(new RecorrenciaViewModel(Dto)));
        }
    }
}
