/*
 * Form for opening a shift over a TurnoDto, with one tab holding a TurnoAberturaViewModel built on
 * the same Dto.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Turnos;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Modulo.Turnos.ViewModels.Turnos;

namespace Otus.Modulo.Turnos.ViewModels
{
    public class TurnoFormulario : FormularioEntity<TurnoDto>
    {
        public TurnoFormulario(TurnoDto dto) : base(dto) => 
            this.AdicionarProjetarAbas(
                new TurnoAberturaAbaViewModel(new TurnoAberturaViewModel(Dto))
            );
    }
}
