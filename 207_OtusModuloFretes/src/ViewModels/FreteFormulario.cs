/*
 * Form for one freight DTO that projects a single main-data tab, built around a new FreteViewModel
 * over the form's Dto.
 */
using MelriRa.Application.Main.Dto.Cadastros.Fretes;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Fretes.ViewModels
{
    public class FreteFormulario : FormularioEntity<FreteDto>
    {
        public FreteFormulario(FreteDto dto) : base(dto)
        {
            AdicionarProjetarAbas(new FreteAbaViewModel(new FreteViewModel(Dto)));
        }
    }
}
