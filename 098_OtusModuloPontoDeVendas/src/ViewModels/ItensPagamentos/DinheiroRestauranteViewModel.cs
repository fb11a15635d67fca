/*
 * Wraps a DinheiroViewModel in the restaurant item base and only adds CodigoSat 1.
 */
namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensPagamentos
{
    public class DinheiroRestauranteViewModel : ItemPagamentoRestaurante<DinheiroRestauranteViewModel, DinheiroViewModel>, IDinheiro
    {
        #region IProperties
        public override int CodigoSat => 1;
        #endregion Properties
    }
}
