/*
 * Declares the credits tab that holds a customer's credit for use on purchases, passing its title,
 * subtitle and wrapped view model to AbaAuxiliarViewModelBase.
 */
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Creditos
{
    public class CreditoAbaViewModel : AbaAuxiliarViewModelBase
    {
        public CreditoAbaViewModel(IViewModelDtoBase viewModel) 
            : base("Créditos", "Crédito para usar em compras", viewModel)
        { }
    }
}
