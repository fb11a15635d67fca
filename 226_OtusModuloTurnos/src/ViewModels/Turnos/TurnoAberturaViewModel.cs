/*
 * Shift-opening view model that adds nothing to TurnoViewModel and only passes the DTO through.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Turnos;

namespace Otus.Modulo.Turnos.ViewModels.Turnos
{
    public class TurnoAberturaViewModel : TurnoViewModel
    {
        public TurnoAberturaViewModel(TurnoDto dto) : base(dto)
        {
        }
    }
}
