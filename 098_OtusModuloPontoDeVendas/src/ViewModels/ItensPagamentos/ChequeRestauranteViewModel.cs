/*
 * Wraps a ChequeViewModel held in T, forwarding its session service and right-hand selector to it,
 * and reports CodigoSat 2.
 */
namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensPagamentos
{
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
    using Otus.Infraestrutura.Interfaces;

    public class ChequeRestauranteViewModel : ItemPagamentoRestaurante<ChequeRestauranteViewModel, ChequeViewModel>, ICheque
    {
        #region Methods
        public override ChequeRestauranteViewModel ComSessaoService(ISessaoService sessaoService)
        {
            T = T.ComSessaoService(sessaoService);
            return this;
        }

        public override ChequeRestauranteViewModel ComSeletorDireito(Seletor<IPainel> seletor)
        {
            // The base call runs first so that SeletorDireito already holds the new selector when
            // it is passed to T; T is replaced by whatever the inner call returns.
            base.ComSeletorDireito(seletor);
            T = T.ComSeletor(SeletorDireito);
            return this;
        }
        #endregion

        #region IProperties
        public override int CodigoSat => 2;
        #endregion Properties
    }
}
