/*
 * Form for a JornadaDto that adds one closing tab, whose JornadaFechamentoViewModel edits the same
 * Dto the base stores.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Turnos;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Turnos.ViewModels.Jornadas
{
    public class JornadaFechamentoFormulario : FormularioEntity<JornadaDto>
    {
        public JornadaFechamentoFormulario(JornadaDto dto) : base(dto)
        {
            AdicionarProjetarAbas(new JornadaFechamentoAbaViewModel(new JornadaFechamentoViewModel(Dto)));
        }
    }
}
