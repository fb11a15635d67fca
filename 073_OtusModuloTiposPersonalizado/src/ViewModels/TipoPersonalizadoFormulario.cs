/*
 * Form over a TipoPersonalizadoDto whose constructor adds a single tab: an AbaViewModel wrapping a
 * TipoPersonalizadoViewModel built from the base's Dto.
 */
using MelriRa.Application.Main.Dto.Cadastros.TiposPersonalizado;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.TiposPersonalizado.ViewModels
{
    public class TipoPersonalizadoFormulario : FormularioEntity<TipoPersonalizadoDto>
    {
        public TipoPersonalizadoFormulario(TipoPersonalizadoDto dto) : base(dto)
        {
            AdicionarProjetarAbas(new TipoPersonalizadoAbaViewModel(new TipoPersonalizadoViewModel(Dto)));
        }
    }
}
