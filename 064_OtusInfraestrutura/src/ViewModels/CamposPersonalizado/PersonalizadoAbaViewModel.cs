/*
 * Sets up the custom-fields tab by passing two fixed labels and the owning view model to
 * AbaAuxiliarViewModelBase; it adds nothing else.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Infraestrutura.ViewModels.CamposPersonalizado
{
    public class PersonalizadoAbaViewModel : AbaAuxiliarViewModelBase
    {
        public PersonalizadoAbaViewModel(IViewModelDtoBase viewModel)
            : base("CAMPOS PERSONALIZADOS", "Cadastro personalizado", viewModel)
        {
        }
    }
}
