/*
 * Restaurant payment entry for plain vouchers, with all behaviour inherited from
 * ItemPagamentoRestaurante over ValeViewModel.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensPagamentos
{
    public class ValeRestauranteViewModel : ItemPagamentoRestaurante<ValeRestauranteViewModel, ValeViewModel>, IVale
    {
        #region Construtores

        public ValeRestauranteViewModel()
        {

        }

        #endregion
    }
}
