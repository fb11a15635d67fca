/*
 * Defines a tab that hands AbaViewModelBase the fixed captions "Lançamento Rápido" and "Busca de
 * produtos/serviços" plus the view model it wraps.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Etiquetas.ViewModels.EtiquetasImpressao
{
    public class BuscaFiltroLancamentoItemRapidoAbaViewModel : AbaViewModelBase
    {
        public BuscaFiltroLancamentoItemRapidoAbaViewModel(IViewModelBase viewModel) : base("Lançamento Rápido", "Busca de produtos/serviços", viewModel)
        {
        }
    }
}
