/*
 * Builds the subsidy form: it creates the principal view model from the entity and adds its single
 * tab.
 */
using MelriRa.Application.Main.Dto.Guias;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.FarmaciasPopulares.ViewModels
{
    public class MinisterioSaudeFormulario : FormularioEntity<MinisterioSaude>
    {
        public MinisterioSaudeFormulario(MinisterioSaude dto) : base(dto)
        {
            // The view model must exist before the tab is built, because the tab is given it.
            ViewModel = new MinisterioSaudeViewModel(Dto);
            AdicionarProjetarAbas(new MinisterioSaudeAbaViewModel(ViewModel));
        }
        public MinisterioSaudeViewModel ViewModel { get; protected set; }
    }
}
