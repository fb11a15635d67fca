/*
 * Wraps a PagamentoPosteriorViewModel in T for the restaurant flow, forwards the right-hand
 * selector and session service to it, and reports SAT code 5.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensPagamentos
{
    public class PagamentoPosteriorRestauranteViewModel : ItemPagamentoRestaurante<PagamentoPosteriorRestauranteViewModel, PagamentoPosteriorViewModel>, IPagamentoPosterior
    {
        #region Builder

        public override PagamentoPosteriorRestauranteViewModel ComSeletorDireito(Seletor<IPainel> seletor)
        {
            base.ComSeletorDireito(seletor);
            T = T.ComSeletor(SeletorDireito);
            return this;
        }

        public override PagamentoPosteriorRestauranteViewModel ComSessaoService(ISessaoService sessaoService)
        {
            // Unlike ComSeletorDireito, this override skips the base call and only replaces T, so
            // the session service reaches only the inner model.
            T = T.ComSessaoService(sessaoService);
            return this;
        }

        #endregion Builder

        #region SAT

        public override int CodigoSat => 5;

        #endregion SAT
    }
}
