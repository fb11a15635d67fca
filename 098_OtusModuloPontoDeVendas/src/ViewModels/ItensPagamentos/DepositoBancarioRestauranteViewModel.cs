/*
 * Wraps a DepositoBancarioViewModel held in T, passing it the session service and right-hand
 * selector and keeping the instance each inner call returns.
 */
namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensPagamentos
{
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
    using Otus.Infraestrutura.Interfaces;
    using Otus.Modulo.PontoDeVendas.ViewModels.Paineis;

    public class DepositoBancarioRestauranteViewModel : ItemPagamentoRestaurante<DepositoBancarioRestauranteViewModel, DepositoBancarioViewModel>, IDepositoBancario
    {
        #region Methods
        public override DepositoBancarioRestauranteViewModel ComSessaoService(ISessaoService sessaoService)
        {
            T = T.ComSessaoService(sessaoService);

            return this;
        }

        public override DepositoBancarioRestauranteViewModel ComSeletorDireito(Seletor<IPainel> seletor)
        {
            // The base call runs first, so SeletorDireito holds the new selector before it is
            // handed to T through ComSeletor.
            base.ComSeletorDireito(seletor);
            T = T.ComSeletor(SeletorDireito);
            return this;
        }
        #endregion
    }
}
