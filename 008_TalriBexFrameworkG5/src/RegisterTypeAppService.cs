/*
 * Fills a Unity container with mappings from application-service interfaces to the classes that
 * implement them. Code that later resolves one of these interfaces from the container then
 * receives the matching implementation. The container comes in through the constructor and is kept
 * in a field, and the RegisterTypes override writes every mapping into it in one pass. The
 * mappings must be in place before any of these interfaces is resolved, or Unity fails to resolve
 * it. No lifetime manager is passed, so Unity's transient default applies and each resolve builds
 * a fresh instance.
 */
using TalriBex.Database.Repositories.Interfaces;
using TalriBex.FrameworkG5.Services;
using TalriBex.Framework.AppServices.Default;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.AppServices.Types;
using TalriBex.ServiceG5;
using Microsoft.Practices.Unity;

namespace TalriBex.FrameworkG5
{
    /// <summary>
    /// Subclass of RegisterTypeServiceBase that supplies its mappings through the RegisterTypes
    /// override and adds no other public members.
    /// </summary>
    public class RegisterTypeAppService : RegisterTypeServiceBase
    {
        /// <summary>
        /// This is the caller's container, not a private copy, so the mappings written here are
        /// visible to all code that holds the same container.
        /// </summary>
        private readonly IUnityContainer _container;
        /// <summary>
        /// Only stores the container; nothing is registered until RegisterTypes runs.
        /// </summary>
        public RegisterTypeAppService(IUnityContainer container)
        {
            _container = container;
        }
        
        /// <summary>
        /// Calling this again rewrites the same unnamed mappings rather than adding second entries,
        /// so repeated calls leave one mapping per interface.
        /// </summary>
        public override void RegisterTypes()
        {
            // When Unity builds one of these implementations, it fills the constructor's interface
            // parameters from this same container. A service that depends on another interface in
            // this list therefore needs that interface registered here as well.
            _container.RegisterType<IEmitenteAppService, EmitenteAppService>();
            _container.RegisterType<IOperacaoFiscalAppService, OperacaoFiscalAppService>();
            _container.RegisterType<ITipoPersonalizadoAppService, TipoPersonalizadoAppService>();
            _container.RegisterType<ITributacaoMunicipalAppService, TributacaoMunicipalAppService>();
            _container.RegisterType<ITributacaoEstadualAppService, TributacaoEstadualAppService>();
            _container.RegisterType<ITributacaoIpiAppService, TributacaoIpiAppService>();
            _container.RegisterType<ITributacaoPisCofinsAppService, TributacaoPisCofinsAppService>();
            _container.RegisterType<ITributacaoFederalAppService, TributacaoFederalAppService>();
            _container.RegisterType<IUnidadeMedidaAppService, UnidadeMedidaAppService>();
            _container.RegisterType<IMarcaAppService, MarcaAppService>();
            _container.RegisterType<IGrupoAppService, GrupoAppService>();
            _container.RegisterType<ILinhaColunaGradeAppService, LinhaColunaGradeAppService>();
            _container.RegisterType<IGradeAppService, GradeAppService>();
            _container.RegisterType<IImpressoraAppService, ImpressoraAppService>();
            _container.RegisterType<ISetorAppService, SetorAppService>();
            _container.RegisterType<IIndiceCalculoPrecoDeCustoAppService, IndiceCalculoPrecoDeCustoAppService>();
            _container.RegisterType<IIndiceCalculoPrecoDeVendaAppService, IndiceCalculoPrecoDeVendaAppService>();
            // For example, resolving IProdutoServicoEmpresaAppService returns a new
            // ProdutoEServicoAppService; the class name does not follow the interface name, so
            // look here for the mapping.
            _container.RegisterType<IProdutoServicoEmpresaAppService, ProdutoEServicoAppService>();
            _container.RegisterType<IPromocaoAppService, PromocaoAppService>();
            _container.RegisterType<ITabelaPrecoAppService, TabelaPrecoAppService>();
            _container.RegisterType<IKitAppService, KitAppService>();
            _container.RegisterType<IFatorConversaoAppService, FatorConversaoAppService>();
            _container.RegisterType<IBicoAppService, BicoAppService>();
            _container.RegisterType<ITanqueAppService, TanqueAppService>();
            _container.RegisterType<IRelacaoProdutoFornecedorAppService, RelacaoProdutoFornecedorAppService>();
            _container.RegisterType<IProfissaoAppService, ProfissaoAppService>();
            _container.RegisterType<IPessoaAppService, PessoaAppService>();
            _container.RegisterType<IUsuarioAppService, UsuarioAppService>();
            _container.RegisterType<IPlanoContaAppService, PlanoContaAppService>();
            _container.RegisterType<ICentroCustoAppService, CentroCustoAppService>();
            _container.RegisterType<IFormaPagamentoAppService, FormaPagamentoAppService>();
            _container.RegisterType<IContaAppService, ContaAppService>();
            _container.RegisterType<ISequenciaMovimentacaoAppService, SequenciaMovimentacaoAppService>();
            _container.RegisterType<IMovimentacaoAppService, MovimentacaoAppService>();
            _container.RegisterType<IFarmaciaPopularAppService, FarmaciaPopularAppService>();
            _container.RegisterType<IReceitaAppService, ReceitaAppService>();
            _container.RegisterType<IInutilizacaoAppService, InutilizacaoAppService>();
            _container.RegisterType<IEtiquetaConfiguracaoAppService, EtiquetaConfiguracaoAppService>();
            _container.RegisterType<IArquivoDocumentoFiscalEletronicoAppService, ArquivoDocumentoFiscalEletronicoAppService>();
            _container.RegisterType<IObjetoAppService, ObjetoAppService>();
            _container.RegisterType<IPagamentoRecebimentoAppService, PagamentoRecebimentoAppService>();
            _container.RegisterType<IComissaoAppService, ComissaoAppService>();
            _container.RegisterType<IEmailModeloAppService, EmailModeloAppService>();
            _container.RegisterType<IMovimentoContaAppService, MovimentoContaAppService>();
            _container.RegisterType<IConfiguracaoAppService, ConfiguracaoAppService>();
            _container.RegisterType<IJornadaAppService, JornadaAppService>();
            _container.RegisterType<ITurnoAppService, TurnoAppService>();
            // The start-up step is bound to the default implementation from
            // TalriBex.Framework.AppServices.Default. Registering another type for
            // IInicializacaoAppService later on the same container replaces this mapping, because
            // Unity keeps one unnamed mapping per interface.
            _container.RegisterType<IInicializacaoAppService, InicializacaoDefaultAppService>();
            // The order of these calls does not affect resolution, since each interface has its
            // own independent mapping.
            _container.RegisterType<IRegistroRzAppService, RegistroRzAppService>();
            // Like the start-up step, the finishing step uses a default implementation, and a
            // later registration for IFinalizacaoAppService on the same container takes its place.
            _container.RegisterType<IFinalizacaoAppService, FinalizacaoDefaultAppService>();
        }
    }
}
