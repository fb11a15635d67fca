/*
 * Declares the service-credits tab listing available credits per service, passing its title,
 * subtitle and wrapped view model to AbaAuxiliarViewModelBase.
 */
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.CreditosServicos
{
    public class CreditoServicoAbaViewModel : AbaAuxiliarViewModelBase
    {
        public CreditoServicoAbaViewModel(IViewModelDtoBase viewModel) 
            : base("Créditos em serviços", "Créditos disponíveis por serviço", viewModel)
        { }
    }
}
