/*
 * Builds a form holding one tab: the partial-import tab, wrapping an
 * ImportacaoParcialCotacaoCompraViewModel created from the given suggestions DTO and navigation.
 */
using MelriRa.Application.Main.Dto.Entradas.SugestaoCompra;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.SugestaoCompras.ViewModels
{
    public class ImportacaoParcialCotacaoCompraFormulario : Formulario
    {
        public ImportacaoParcialCotacaoCompraFormulario(SugestoesCompraDto dto, NavigationBase navigation) : base()
        {
            AdicionarProjetarAbas(
                new ImportacaoParcialCotacaoCompraAbaViewModel(new ImportacaoParcialCotacaoCompraViewModel(dto, navigation)));
        }
    }
}
