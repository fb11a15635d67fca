/*
 * Tab view model that shows one RelacaoCfopDevolucaoViewModel under two fixed captions;
 * RelacaoCfopDevolucaoFormulario creates it.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.RelacoesCfopDevolucao.ViewModels
{
    public class RelacaoCfopDevolucaoAbaViewModel : AbaPrincipalViewModelBase
    {
        public RelacaoCfopDevolucaoAbaViewModel(IViewModelPrincipal viewModel) : base("RELAÇÃO CFOP/DEVOLUÇÃO", "CFOP e Devoluções", viewModel)
        {

        }
    }
}
