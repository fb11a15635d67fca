/*
 * Tab view model that passes a fixed title and subtitle, plus the wrapped principal view model, to
 * its base.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.RelacoesDadosFornecedorEntrada.ViewModels
{
    public class RelacaoDadosFornecedorEntradaAbaViewModel : AbaPrincipalViewModelBase
    {
        public RelacaoDadosFornecedorEntradaAbaViewModel(IViewModelPrincipal viewModel) : base("RELAÇÃO DADOS FORNECEDOR", "CFOP, CST/CSOSN", viewModel)
        {

        }
    }
}
