/*
 * Wraps a given view model as a tab, passing the fixed texts "FINANCEIRO" and "Vencimentos
 * imediatos" with it to AbaViewModelBase, and adds no behaviour of its own.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.GerenciamentoRotinasDiaria.ViewModels
{
    public class FinanceiroAbaViewModel : AbaViewModelBase
    {
        #region Constructors
        public FinanceiroAbaViewModel(IViewModelBase viewModel) : base("FINANCEIRO", "Vencimentos imediatos", viewModel)
        {
        }
        #endregion //Constructors
    }
}
