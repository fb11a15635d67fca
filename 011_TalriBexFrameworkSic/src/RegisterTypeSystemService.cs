/*
 * Maps the data-level service interfaces to their classes in the given Unity container. The app
 * services registered by RegisterTypeAppService receive these through their constructors when
 * resolved. The mappings use Unity's default transient lifetime, so each resolved app service gets
 * its own new instances.
 */
using TalriBex.Framework.AppServices.Types;
using Microsoft.Practices.Unity;
using TalriBex.ServicesSic;
using TalriBex.ServicesSic.Services;
using TalriBex.ServicesSic.Services.Interfaces;

namespace TalriBex.FrameworkSic
{
    public class RegisterTypeSystemService : RegisterTypeServiceBase
    {
        private readonly IUnityContainer _container;

        public RegisterTypeSystemService(IUnityContainer container)
        {
            _container = container;
        }

        public override void RegisterTypes()
        {
            #region Registro Services Padrão
            _container.RegisterType<IInicializacaoService, InicializacaoService>();
            _container.RegisterType<IEmitenteService, EmitenteService>();
            _container.RegisterType<IPessoaService, PessoaService>();
            // IProdutoService is used by GrupoAppService, MarcaAppService and
            // OperacaoFiscalAppService. Under the default lifetime, each of them gets a separate
            // ProdutoService.
            _container.RegisterType<IProdutoService, ProdutoService>();
            _container.RegisterType<ITributacaoEstadualService, TributacaoEstadualService>();
            _container.RegisterType<IUnidadeMedidaService, UnidadeMedidaService>();
            _container.RegisterType<IGrupoService, GrupoService>();
            _container.RegisterType<IMarcaService, MarcaService>();
            _container.RegisterType<IPagamentoRecebimentoService, PagamentoRecebimentoService>();
            _container.RegisterType<IContaService, ContaService>();
            _container.RegisterType<IMovimentoContaService, MovimentoContaServiceService>();
            #endregion
        }
    }
}
