/*
 * Tab wrapper for step two, titled "2º PASSO" with the caption "Definição da finalidade". It
 * passes its view model to AbaAuxiliarViewModelBase.
 */
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.GeradorArquivosSintegra.ViewModels
{
    public class Passo2AbaViewModel : AbaAuxiliarViewModelBase
    {
        public Passo2AbaViewModel(IViewModelDtoBase viewModel)
            : base("2º PASSO", "Definição da finalidade", viewModel)
        {

        }
    }
}
