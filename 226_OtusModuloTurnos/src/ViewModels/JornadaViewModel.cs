/*
 * View model wrapping a JornadaDto. It does nothing when projected, and it always gives "Jornadas"
 * as its list title, whatever the wrapped data holds.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Turnos;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Turnos.ViewModels
{
    public class JornadaViewModel : ViewModelDtoBase<JornadaDto>, IViewModelTitulo
    {
        public JornadaViewModel() { }

        public JornadaViewModel(JornadaDto jornadaDto)
            : base(jornadaDto) { }

        public override void ProjectedAsViewModel() { }

        public string ToTituloLista() => "Jornadas";
    }
}
