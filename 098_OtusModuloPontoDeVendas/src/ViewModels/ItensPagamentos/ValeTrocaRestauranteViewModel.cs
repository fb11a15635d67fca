/*
 * Wraps a ValeTrocaViewModel held in T as an ICreditoLoja item, forwarding it the session service
 * and right-hand selector and keeping the instance each inner call returns.
 */
namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensPagamentos
{
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
    using Otus.Infraestrutura.Interfaces;

    public class ValeTrocaRestauranteViewModel : ItemPagamentoRestaurante<ValeTrocaRestauranteViewModel, ValeTrocaViewModel>, ICreditoLoja
    {
        #region Methods
        public override ValeTrocaRestauranteViewModel ComSessaoService(ISessaoService sessaoService)
        {
            T = T.ComSessaoService(sessaoService);

            return this;
        }

        public override ValeTrocaRestauranteViewModel ComSeletorDireito(Seletor<IPainel> seletor)
        {
            base.ComSeletorDireito(seletor);
            // Unlike the Doc, Ted and DepositoBancario wrappers, the inner item receives the
            // selector through ComSeletorDireito; the base call has already stored it in
            // SeletorDireito.
            T = T.ComSeletorDireito(SeletorDireito);
            return this;
        }
        #endregion
    }
}
