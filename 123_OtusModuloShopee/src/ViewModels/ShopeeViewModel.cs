/*
 * Host view model for the Shopee panels. It exposes the shared Seletor from the singleton service
 * and selects PainelValidarToken each time it is constructed, so the flow restarts from the token
 * check.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.ApiMercadoLivre.Classe;
using Otus.Modulo.Shopee.Services;
using Otus.Modulo.Shopee.ViewModels.Paineis;
using Otus.Infraestrutura.Interfaces;
namespace Otus.Modulo.Shopee.ViewModels
{
    public class ShopeeViewModel : NavigationBase
    {
        public ShopeeViewModel(ModoFuncionamentoShopeeService modoFuncionamento) : base("")
        {
            Seletor = modoFuncionamento.Seletor;
            Seletor.Selecionar<PainelValidarToken>();
        }

        public Seletor<IPainel> Seletor { get; set; }
    }
}
