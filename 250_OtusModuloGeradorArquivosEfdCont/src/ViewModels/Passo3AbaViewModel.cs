/*
 * Step three tab, captioned "3º PASSO" / "Definição da incidência", built on the auxiliary tab
 * base.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.GeradorArquivosEfdContribuicao.ViewModels
{
    public class Passo3AbaViewModel : AbaAuxiliarViewModelBase
    {
        public Passo3AbaViewModel(IViewModelDtoBase viewModel)
            : base("3º PASSO", "Definição da incidência", viewModel)
        {

        }
    }
}
