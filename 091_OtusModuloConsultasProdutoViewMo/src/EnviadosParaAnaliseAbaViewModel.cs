/*
 * Auxiliary tab wrapping any given view model, with the title "RESUMO" and the caption "Enviados
 * para análise".
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ConsultasProduto.ViewModels
{
    public class EnviadosParaAnaliseAbaViewModel : AbaAuxiliarViewModelBase
    {
        public EnviadosParaAnaliseAbaViewModel(IViewModelDtoBase viewModel) : base("RESUMO", "Enviados para análise", viewModel)
        {

        }
    }
}
