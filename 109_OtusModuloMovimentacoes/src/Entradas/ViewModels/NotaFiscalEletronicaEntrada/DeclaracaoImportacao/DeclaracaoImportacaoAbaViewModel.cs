/*
 * Defines the tab for import declarations, passing the fixed key "PRINCIPAL", its caption and the
 * owning main view model to the base tab class.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Movimentacoes.Entradas.ViewModels.NotaFiscalEletronicaEntrada.DeclaracaoImportacao
{
    public class DeclaracaoImportacaoAbaViewModel:AbaPrincipalViewModelBase
    {
        public DeclaracaoImportacaoAbaViewModel(
            IViewModelPrincipal viewModel)
            : base("PRINCIPAL", "Declarações de importação", viewModel)
        {
        }
    }
}
