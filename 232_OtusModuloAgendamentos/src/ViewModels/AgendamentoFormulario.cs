/*
 * Wraps an appointment DTO as an editable form, with one projected tab whose view model is built
 * from that same DTO.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Agendamentos;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Agendamentos.ViewModels
{
    public class AgendamentoFormulario : FormularioEntity<AgendamentoDto>
    {
        public AgendamentoFormulario(AgendamentoDto dto) : base(dto)
        {
            AdicionarProjetarAbas(new AgendamentoAbaViewModel(new AgendamentoViewModel(Dto)));
        }
    }
}
