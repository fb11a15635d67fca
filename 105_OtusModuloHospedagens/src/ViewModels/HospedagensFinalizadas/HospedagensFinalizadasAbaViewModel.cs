/*
 * Tab view model that passes the fixed texts "Hospedagens" and "Informações gerais", with the
 * principal view model it receives, to its base tab class and adds nothing else.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Hospedagens.ViewModels.HospedagensFinalizadas
{
    public class HospedagensFinalizadasAbaViewModel : AbaPrincipalViewModelBase
    {
        public HospedagensFinalizadasAbaViewModel(IViewModelPrincipal viewModel)
            : base("Hospedagens", "Informações gerais", viewModel)
        {

        }
    }
}
