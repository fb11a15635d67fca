/*
 * Form for a JornadaDto that adds one opening tab, whose JornadaAberturaViewModel edits the same
 * Dto the base stores.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Turnos;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Turnos.ViewModels.Jornadas
{
    public class JornadaAberturaFormulario : FormularioEntity<JornadaDto>
    {
        public JornadaAberturaFormulario(JornadaDto dto) : base(dto)
        {
            AdicionarProjetarAbas(new JornadaAberturaAbaViewModel(new JornadaAberturaViewModel(Dto)));
        }
    }
}
