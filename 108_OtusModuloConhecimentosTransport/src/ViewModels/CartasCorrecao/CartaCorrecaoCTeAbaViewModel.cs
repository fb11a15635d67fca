/*
 * The main tab of the correction-letter form. It hands two fixed captions and the wrapped view
 * model to AbaPrincipalViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.CartasCorrecao
{
    public class CartaCorrecaoCTeAbaViewModel : AbaPrincipalViewModelBase
    {
        public CartaCorrecaoCTeAbaViewModel(IViewModelPrincipal viewModel) : base("CARTA DE CORREÇÃO", "Dados principais", viewModel)
        {
        }
    }
}
