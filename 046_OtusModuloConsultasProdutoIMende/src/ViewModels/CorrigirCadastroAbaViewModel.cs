/*
 * Tab descriptor that shows a principal view model under the "CORRIGIR CADASTRO" tab, with
 * "Vincular com produto IMendes" as its subtitle.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.ConsultasProdutoIMendes.ViewModels
{
    public class CorrigirCadastroAbaViewModel : AbaPrincipalViewModelBase
    {
        public CorrigirCadastroAbaViewModel(MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces.IViewModelPrincipal viewModel)
            : base("CORRIGIR CADASTRO", "Vincular com produto IMendes", viewModel)
        {
        }
    }
}
