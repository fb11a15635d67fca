/*
 * Builds the purchase suggestion form with a single tab. The tab wraps a SugestaoCompraViewModel
 * created from the navigation that the ficha passes in.
 */
using MelriRa.Application.Main.Dto.Entradas.SugestaoCompra;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.SugestaoCompras.ViewModels
{
    public class SugestaoCompraFormulario : Formulario
    {
        public SugestaoCompraFormulario(NavigationBase navigation)
        {
            AdicionarProjetarAbas(
                new SugestaoCompraAbaViewModel(new SugestaoCompraViewModel(navigation))
                        );
        }
    }
}
