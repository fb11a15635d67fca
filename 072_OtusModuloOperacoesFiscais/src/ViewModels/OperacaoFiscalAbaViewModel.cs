/*
 * Tab view model that gives its base a fixed title and subtitle and wraps whichever principal view
 * model it receives.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Modulo.OperacoesFiscais.Views;

namespace Otus.Modulo.OperacoesFiscais.ViewModels
{
    public class OperacaoFiscalAbaViewModel : AbaPrincipalViewModelBase
    {
        public OperacaoFiscalAbaViewModel(IViewModelPrincipal viewModel) : base("OPERAÇÃO FISCAL", "CFOP, Dados gerais", viewModel) { }
    }
}
