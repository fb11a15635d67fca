/*
 * Prism module that registers the Shopee views, the functioning-mode service and the three login
 * panels in the Unity container when it is initialized. Because it is marked OnDemand, Prism loads
 * it only when requested, not at startup.
 */
using System.Net.NetworkInformation;
using System.Windows;

using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Classes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Extension;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Service.ApiMercadoLivre.Classe;
using MelriRa.Infrastructure.Crosscutting.Service.ApiShopee.Classes.V2_0.Usuarios;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Modulo.Shopee.ViewModels.Paineis;
using Otus.Modulo.Shopee.Views;
using Prism.Modularity;
using Prism.Unity;
using Microsoft.Practices.Unity;
using Otus.Modulo.Shopee.Services;
using MelriRa.Infrastructure.Crosscutting.Service.ApiShopee;

namespace Otus.Modulo.Shopee
{
    [Module(ModuleName = "ShopeeModulo", OnDemand = true)]
    public class ShopeeModulo : IModule
    {
        private readonly IUnityContainer _container;

        public ShopeeModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            // Registered under the view's type name, which matches the "ShopeeView" name that
            // ShopeesViewModel gives its base class.
            _container.RegisterTypeForNavigation<ShopeeView>();
            _container.RegisterTypeForNavigation<ShopeesView>();
            // With a container-controlled lifetime, every resolve returns the same instance, so
            // all ShopeeViewModel instances reuse one Seletor and one set of panels.
            _container.RegisterType<ModoFuncionamentoShopeeService>(new ContainerControlledLifetimeManager());

            _container.RegisterType<PainelValidarToken>();
            _container.RegisterType<PainelObterToken>();
            _container.RegisterType<PainelUsuario>();
        }
    }

}
