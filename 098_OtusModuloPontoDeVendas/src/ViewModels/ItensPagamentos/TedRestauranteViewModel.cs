/*
 * Wraps a TedViewModel held in T, forwarding it the session service and right-hand selector and
 * keeping the instance each inner call returns.
 */
namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensPagamentos
{
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
    using Otus.Infraestrutura.Interfaces;

    public class TedRestauranteViewModel : ItemPagamentoRestaurante<TedRestauranteViewModel, TedViewModel>, ITed
    {
        #region Methods
        public override TedRestauranteViewModel ComSessaoService(ISessaoService sessaoService)
        {
            T = T.ComSessaoService(sessaoService);

            return this;
        }

        public override TedRestauranteViewModel ComSeletorDireito(Seletor<IPainel> seletor)
        {
            // The base call first stores the selector, so SeletorDireito is current when it is
            // passed to T.
            base.ComSeletorDireito(seletor);
            T = T.ComSeletor(SeletorDireito);
            return this;
        }
        #endregion
    }
}
