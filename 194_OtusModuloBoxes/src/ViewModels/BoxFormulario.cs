/*
 * Form over a BoxDto whose constructor builds one tab, holding a BoxViewModel that wraps the same
 * Dto.
 */
using MelriRa.Application.Main.Dto.Cadastros.Boxes;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Boxes.ViewModels
{
    public class BoxFormulario : FormularioEntity<BoxDto>
    {
        public BoxFormulario(BoxDto dto)
            :base(dto)
        {
            AdicionarProjetarAbas(new BoxAbaViewModel(new BoxViewModel(Dto)));
        }
    }
}
