/*
 * Registers this Prism module, which loads on demand, with the Unity container it receives in its
 * constructor. When Prism calls Initialize, it registers the four views for navigation. It then
 * tells Unity how to build CalculoPrecoVendaListaViewModel. Resolve is called once, during
 * Initialize, so every list view model built later gets those same session, active and inactive
 * objects.
 */
using MelriRa.Application.Main.Dto.Cadastros.AlteracoesPreco;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Microsoft.Practices.Unity;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.CalculosPrecoVenda.ViewModels;
using Otus.Modulo.CalculosPrecoVenda.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.CalculosPrecoVenda
{
    [Module(ModuleName = "CalculoPrecoVendaModulo", OnDemand = true)]
    public class CalculoPrecoVendaModulo : IModule
    {
        readonly IUnityContainer _container;

        public CalculoPrecoVendaModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            _container.RegisterTypeForNavigation<CalculosPrecoVendaView>();
            _container.RegisterTypeForNavigation<CalculoPrecoVendaListaView>();
            _container.RegisterTypeForNavigation<CalculoPrecoVendaFichaAdicionarView>();
            _container.RegisterTypeForNavigation<CalculoPrecoVendaFichaAtualizarView>();

            // The active and inactive sources are resolved by the names EntityAtivosTextoNumerico
            // and EntityInativosTextoNumerico. Those named registrations must already be in the
            // container, or Resolve fails here. The order of these three arguments must match the
            // list view model's constructor.
            _container.RegisterType<CalculoPrecoVendaListaViewModel>(
                new InjectionConstructor(
                    _container.Resolve<ISessao>(),
                    _container.Resolve<IEntityAtivos<AlteracaoPrecoDto, IAlteracaoPrecoModuleService>>((nameof(EntityAtivosTextoNumerico))),
                    _container.Resolve<IEntityInativos<AlteracaoPrecoDto, IAlteracaoPrecoModuleService>>((nameof(EntityInativosTextoNumerico))))
            );
        }
    }
}
