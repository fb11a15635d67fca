/*
 * Restaurant-side credit payment that wraps a PrazoViewModel held in T by the generic base.
 * PrazoViewModel's With-methods return new instances, so each override reassigns T to the returned
 * copy to keep the configured one, and returns this for chaining.
 */
using MelriRa.Infrastructure.Crosscutting.ValueObject.Enums.Restaurante;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using Otus.Infraestrutura.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensPagamentos
{
    public class PrazoRestauranteViewModel : ItemPagamentoRestaurante<PrazoRestauranteViewModel, PrazoViewModel>, IPrazo
    {
        #region Métodos para ViewModel

        public override PrazoRestauranteViewModel ComSeletorDireito(MelriRa.Infrastructure.Crosscutting.Mvvm.Seletor<MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces.IPainel> seletor)
        {
            base.ComSeletorDireito(seletor);
            T = T.ComSeletor(SeletorDireito);
            return this;
        }

        public override PrazoRestauranteViewModel ComSessaoService(ISessaoService sessaoService)
        {
            T = T.ComSessaoService(sessaoService);
            return this;
        }

        #endregion

        public override int CodigoSat => 5;
    }
}
