/*
 * Step two tab, captioned "2º PASSO" / "Definição da finalidade", built on the auxiliary tab base.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.GeradorArquivosEfdContribuicao.ViewModels
{
    public class Passo2AbaViewModel : AbaAuxiliarViewModelBase
    {
        public Passo2AbaViewModel(IViewModelDtoBase viewModel)
            : base("2º PASSO", "Definição da finalidade", viewModel)
        {

        }
    }
}
