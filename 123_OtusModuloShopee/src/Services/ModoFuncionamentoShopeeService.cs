/*
 * Builds the single panel selector that drives the Shopee login flow, adding the token check,
 * token entry and connected user panels to one Seletor. Each panel is resolved with overrides so
 * that every panel receives this same Seletor instance, which lets a panel switch to another one
 * through it, along with the given API service.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.ApiCorreios;
using MelriRa.Infrastructure.Crosscutting.Service.ApiMercadoLivre.Classe;
using Microsoft.Practices.Unity;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Shopee.ViewModels.Paineis;

namespace Otus.Modulo.Shopee.Services
{
    public class ModoFuncionamentoShopeeService
    {
        /// <summary>
        /// Unity matches override keys against constructor parameter names, so these constants have
        /// to follow the parameter names of the panel constructors.
        /// </summary>
        protected const string DescricaoParametroSeletor = "seletor";
        protected const string DescricaoParametroApi = "ShopeeApiService";

        public Seletor<IPainel> Seletor { get; set; }

        public ModoFuncionamentoShopeeService(IUnityContainer container, IShopeeApiService ShopeeApiService)
        {
            Seletor = container.Resolve<Seletor<IPainel>>();
            Seletor.Adicionar(container.Resolve<PainelValidarToken>(
                new ResolverOverride[] { new ParameterOverrides() {
                    { DescricaoParametroSeletor, Seletor },
                    { DescricaoParametroApi, ShopeeApiService }
                } }));
            Seletor.Adicionar(container.Resolve<PainelObterToken>(
                new ResolverOverride[] { new ParameterOverrides() {
                    { DescricaoParametroSeletor, Seletor },
                    { DescricaoParametroApi, ShopeeApiService }
                } }));
            Seletor.Adicionar(container.Resolve<PainelUsuario>(
                new ResolverOverride[] { new ParameterOverrides() {
                    { DescricaoParametroSeletor, Seletor },
                    { DescricaoParametroApi, ShopeeApiService }
                } }));
        }
    }
}
