/*
 * Builds the partial import form as a single tab around one view model.
 */
using MelriRa.Application.Main.Dto.Entradas.SugestaoCompra;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.SugestaoCompras.ViewModels
{
    public class ImportacaoParcialPedidoCompraFormulario : Formulario
    {
        public ImportacaoParcialPedidoCompraFormulario(SugestoesCompraDto dto, NavigationBase navigation)
        {
            // The DTO and navigation go to the inner view model, while the tab wrapper supplies
            // the captions for that tab.
            AdicionarProjetarAbas(new ImportacaoParcialPedidoCompraAbaViewModel(new ImportacaoParcialPedidoCompraViewModel(dto, navigation)));
        }
    }
}
