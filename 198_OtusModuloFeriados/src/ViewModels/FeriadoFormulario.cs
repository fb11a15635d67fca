/*
 * Form over a FeriadoDto whose single tab is a FeriadoAbaViewModel wrapping a new FeriadoViewModel
 * built from the form's Dto.
 */
using MelriRa.Application.Main.Dto.Industrias.Feriados;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Feriados.ViewModels
{
    public class FeriadoFormulario : FormularioEntity<FeriadoDto>
    {
        public FeriadoFormulario(FeriadoDto dto)
            : base(dto)
        {
            AdicionarProjetarAbas(new FeriadoAbaViewModel(new FeriadoViewModel(Dto)));
        }
    }
}
