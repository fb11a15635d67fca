/*
 * Wraps a step view model as the tab titled "4º PASSO" with the subtitle "Dados de cupons
 * fiscais".
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.GeradorArquivosSintegra.ViewModels
{
    public class Passo4AbaViewModel : AbaAuxiliarViewModelBase
    {
        public Passo4AbaViewModel(IViewModelDtoBase viewModel) : base("4º PASSO", "Dados de cupons fiscais", viewModel)
        {
        }
    }
}
