/*
 * Tab view model for finished rentals that passes two fixed captions and the supplied view model
 * to AbaPrincipalViewModelBase and adds no behavior of its own.
 */
using MelriRa.Application.Main.Dto.Cadastros.Hospedagens;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Locacoes.ViewModels.LocacoesFinalizadas
{
    public class LocacoesFinalizadasAbaViewModel : AbaPrincipalViewModelBase
    {
        public LocacoesFinalizadasAbaViewModel(IViewModelPrincipal viewModel) 
            : base("Locações", "Informações gerais", viewModel)
        {
        }
    }
}
