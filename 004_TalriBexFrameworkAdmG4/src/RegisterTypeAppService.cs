/*
 * Maps the application-service interfaces onto their concrete classes in a Unity container, so
 * later Resolve calls can build them. The container arrives through the constructor and is kept
 * for RegisterTypes, which must run before any of these interfaces is resolved, because Unity has
 * no mapping for them until then. No mapping here passes a lifetime manager, so each one uses
 * Unity's default transient lifetime. The system services that these classes take in their
 * constructors keep whatever lifetime RegisterTypeSystemService gave them.
 */
using TalriBex.Framework.AppServices.Default;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.AppServices.Types;
using TalriBex.FrameworkAdmG4.Services;
using Microsoft.Practices.Unity;

namespace TalriBex.FrameworkAdmG4
{
    public class RegisterTypeAppService : RegisterTypeServiceBase
    {
        /// <summary>
        /// Container shared with the caller; the mappings added here live in it, not in this
        /// object.
        /// </summary>
        private readonly IUnityContainer _container;

        /// <summary>
        /// Only holds the reference; nothing is registered until RegisterTypes is called.
        /// </summary>
        public RegisterTypeAppService(IUnityContainer container)
        {
            _container = container;
        }

        /// <summary>
        /// Adds one mapping per interface. Unity resolves constructor dependencies at Resolve time,
        /// so the order of these lines does not matter, and neither does whether the system
        /// services are registered before or after this method, as long as both are done before the
        /// first resolve. Registering an interface that already has a mapping replaces that
        /// mapping, so a later duplicate line would win.
        /// </summary>
        public override void RegisterTypes()
        {
            // No lifetime manager is passed, so Unity uses a transient one: each resolve of
            // IEmitenteAppService constructs a new EmitenteAppService with a fresh
            // IEmitenteService, which is also transient.
            _container.RegisterType<IEmitenteAppService, EmitenteAppService>();
            _container.RegisterType<IOperacaoFiscalAppService, OperacaoFiscalAppService>();
            _container.RegisterType<ITipoPersonalizadoAppService, TipoPersonalizadoAppService>();
            _container.RegisterType<ITributacaoMunicipalAppService, TributacaoMunicipalDefaultAppService>();
            _container.RegisterType<ITributacaoEstadualAppService, TributacaoEstadualAppService>();
            _container.RegisterType<ITributacaoIpiAppService, TributacaoIpiAppService>();
            _container.RegisterType<ITributacaoPisCofinsAppService, TributacaoPisCofinsAppService>();
            _container.RegisterType<ITributacaoFederalAppService, TributacaoFederalAppService>();
            _container.RegisterType<IUnidadeMedidaAppService, UnidadeMedidaAppService>();
            _container.RegisterType<IMarcaAppService, MarcaDefaultAppService>();
            _container.RegisterType<IGrupoAppService, GrupoAppService>();
            _container.RegisterType<ILinhaColunaGradeAppService, LinhaColunaGradeAppService>();
            _container.RegisterType<IGradeAppService, GradeAppService>();
            _container.RegisterType<IImpressoraAppService, ImpressoraDefaultAppService>();
            _container.RegisterType<ISetorAppService, SetorAppService>();
            _container.RegisterType<IIndiceCalculoPrecoDeCustoAppService, IndiceCalculoPrecoDeCustoDefaultAppService>();
            _container.RegisterType<IIndiceCalculoPrecoDeVendaAppService, IndiceCalculoPrecoDeVendaDefaultAppService>();
            _container.RegisterType<IProdutoServicoEmpresaAppService, ProdutoServicoEmpresaAppService>();
            _container.RegisterType<IPromocaoAppService, PromocaoDefaultAppService>();
            _container.RegisterType<ITabelaPrecoAppService, TabelaPrecoDefaultAppService>();
            _container.RegisterType<IKitAppService, KitAppService>();
            _container.RegisterType<IFatorConversaoAppService, FatorConversaoDefaultAppService>();
            _container.RegisterType<IBicoAppService, BicoDefaultAppService>();
            _container.RegisterType<ITanqueAppService, TanqueDefaultAppService>();
            _container.RegisterType<IRelacaoProdutoFornecedorAppService, RelacaoProdutoFornecedorDefaultAppService>();
            _container.RegisterType<IProfissaoAppService, ProfissaoDefaultAppService>();
            _container.RegisterType<IPessoaAppService, PessoaAppService>();
            _container.RegisterType<IUsuarioAppService, UsuarioDefaultAppService>();
            _container.RegisterType<IPlanoContaAppService, PlanoContaAppService>();
            // CentroCustoAppService takes an ICentroCustoService, and both are transient, so two
            // resolves give two app services that each hold their own service instance.
            _container.RegisterType<ICentroCustoAppService, CentroCustoAppService>();
            _container.RegisterType<IFormaPagamentoAppService, FormaPagamentoDefaultAppService>();
            _container.RegisterType<IContaAppService, ContaDefaultAppService>();
            _container.RegisterType<ISequenciaMovimentacaoAppService, SequenciaMovimentacaoAppService>();
            _container.RegisterType<IMovimentacaoAppService, MovimentacaoAppService>();
            _container.RegisterType<IFarmaciaPopularAppService, FarmaciaPopularDefaultAppService>();
            _container.RegisterType<IReceitaAppService, ReceitaDefaultAppService>();
            _container.RegisterType<IInutilizacaoAppService, InutilizacaoDefaultAppService>();
            _container.RegisterType<IEtiquetaConfiguracaoAppService, EtiquetaConfiguracaoDefaultAppService>();
            _container.RegisterType<IArquivoDocumentoFiscalEletronicoAppService, ArquivoDocumentoFiscalEletronicoDefaultAppService>();
            _container.RegisterType<IObjetoAppService, ObjetoAppService>();
            _container.RegisterType<IPagamentoRecebimentoAppService, PagamentoRecebimentoAppService>();
            _container.RegisterType<IComissaoAppService, ComissaoDefaultAppService>();
            _container.RegisterType<IEmailModeloAppService, EmailModeloDefaultAppService>();
            _container.RegisterType<IMovimentoContaAppService, MovimentoContaDefaultAppService>();
            // ConfiguracaoAppService is rebuilt on every resolve, but its IConfiguracaoService is
            // registered with a container-controlled lifetime, so every instance shares one
            // configuration service.
            _container.RegisterType<IConfiguracaoAppService, ConfiguracaoAppService>();
            _container.RegisterType<IInicializacaoAppService, InicializacaoAppService>();
            _container.RegisterType<IJornadaAppService, JornadaDefaultAppService>();
            _container.RegisterType<ITurnoAppService, TurnoDefaultAppService>();
            _container.RegisterType<IRegistroRzAppService, RegistroRzDefaultAppService>();
            // FinalizacaoAppService forwards to IFinalizacaoService, which is transient as well.
            _container.RegisterType<IFinalizacaoAppService, FinalizacaoAppService>();
        }
    }
}
