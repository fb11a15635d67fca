/*
 * Builds the dose form: one DoseViewModel over the base's Dto, attached through a single
 * DoseAbaViewModel tab.
 */
using MelriRa.Application.Main.Dto.Cadastros.Doses;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Animais.ViewModels.Dose
{
    public class DoseFormulario : FormularioEntity<DoseDto>
    {
        public DoseFormulario(DoseDto dto) : base(dto)
        {
            DoseViewModel viewModelPrincipal = new DoseViewModel(Dto);
            // AdicionarProjetarAbas receives the only tab this form adds.
            AdicionarProjetarAbas(new DoseAbaViewModel(viewModelPrincipal));
        }
    }
}
