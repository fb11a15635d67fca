/*
 * Builds the bulk renewal form around the view model's Dto and attaches the renewal tab, which
 * gets the same view model instance.
 */
using MelriRa.Application.Main.Dto.Financeiros.GestaoContratos;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.GestaoContratos.ViewModels
{
    public class RenovarContratosEmMassaFormulario : FormularioEntity<GestaoContratoDto>
    {
        public RenovarContratosEmMassaFormulario(RenovarContratosEmMassaViewModel viewModel)
            : base(viewModel.Dto)
        {
            AdicionarProjetarAbas(new RenovarContratosEmMassaAbaViewModel(viewModel));
        }
    }
}
