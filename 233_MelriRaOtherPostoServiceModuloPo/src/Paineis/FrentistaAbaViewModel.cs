/*
 * Tab with the titles "Frentista" and "Identificação frentista" that hosts a FrentistaViewModel;
 * Ativar and Desativar do nothing.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace MelriRa.Other.PostoService.Modulo.Posto.ViewModels.Paineis
{
    public class FrentistaAbaViewModel:AbaViewModelBase,IAbaAuxiliarViewModelBase
    {
        public FrentistaAbaViewModel(FrentistaViewModel viewModel):base("Frentista","Identificação frentista",viewModel)
        {
            
        }

        public void Desativar()
        {

        }

        public void Ativar()
        {

        }
    }
}
