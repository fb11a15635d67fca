/*
 * Main tab for the price-table screen, titled "TABELA DE PREÇOS" with subtitle "Dados principais".
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.TabelasPreco.ViewModels
{
    public class TabelaPrecoAbaViewModel : AbaPrincipalViewModelBase
    {
        public TabelaPrecoAbaViewModel(IViewModelPrincipal viewModel) : base("TABELA DE PREÇOS", "Dados principais", viewModel)
        {

        }
    }
} 
