/*
 * Tab wrapper for step three, titled "3º PASSO" with the caption "Definições do inventário". It
 * passes its view model to AbaAuxiliarViewModelBase.
 */
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.GeradorArquivosSintegra.ViewModels
{
    public class Passo3AbaViewModel : AbaAuxiliarViewModelBase
    {
        public Passo3AbaViewModel(IViewModelDtoBase viewModel)
            : base("3º PASSO", "Definições do inventário", viewModel)
        {
        }
    }
}
