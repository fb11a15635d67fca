/*
 * Tab view model that gives its base a fixed title and subtitle along with the main view model
 * that owns the tab.
 */
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Auxiliares.Agendamentos;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Agendamentos.ViewModels
{
    public class AgendamentoAbaViewModel : AbaPrincipalViewModelBase
    {
        public AgendamentoAbaViewModel(IViewModelPrincipal viewModel)
            : base("Agendamento", "Datas e outras informações", viewModel)
        {

        }
    }
}
