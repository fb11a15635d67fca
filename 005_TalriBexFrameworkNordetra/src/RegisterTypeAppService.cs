/*
 * Maps each application-service interface the framework uses to a concrete class in a Unity
 * container, so the framework can later resolve them by interface. RegisterTypes is the single
 * entry point, and the constructor only stores the container it will fill. Some targets are the
 * classes in this project's Services namespace, whose constructors ask for system-level services.
 * Unity supplies those from the registrations made by RegisterTypeSystemService, so both
 * registrars must have run on the same container before any of these interfaces is resolved.
 */
using TalriBex.Framework.AppServices.Default;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.AppServices.Types;
using TalriBex.FrameworkNordetra.Services;
using Microsoft.Practices.Unity;

namespace TalriBex.FrameworkNordetra
{
    public class RegisterTypeAppService : RegisterTypeServiceBase
    {
        /// <summary>
        /// Container supplied by the caller; this class only adds registrations to it and never
        /// resolves or disposes it.
        /// </summary>
        private readonly IUnityContainer _container;

        /// <summary>
        /// Keeps the container for RegisterTypes; nothing is registered until that method is
        /// called.
        /// </summary>
        public RegisterTypeAppService(IUnityContainer container)
        {
            _container = container;
        }

        /// <summary>
        /// No line here passes a lifetime manager, so Unity's default transient lifetime applies
        /// and every resolve builds a new instance. Registering an interface that already has a
        /// default mapping on this container replaces the earlier mapping, so these mappings win
        /// over any made before this call.
        /// </summary>
        public override void RegisterTypes()
        {
            // EmitenteAppService needs IEmitenteService in its constructor, which only
            // RegisterTypeSystemService registers; without that registration Unity cannot build
            // the interface and resolution fails.
            _container.RegisterType<IEmitenteAppService, EmitenteAppService>();
            _container.RegisterType<IOperacaoFiscalAppService, OperacaoFiscalAppService>();
            _container.RegisterType<ITipoPersonalizadoAppService, TipoPersonalizadoDefaultAppService>();
            _container.RegisterType<ITributacaoMunicipalAppService, TributacaoMunicipalDefaultAppService>();
            _container.RegisterType<ITributacaoEstadualAppService, TributacaoEstadualAppService>();
            _container.RegisterType<ITributacaoIpiAppService, TributacaoIpiDefaultAppService>();
            _container.RegisterType<ITributacaoPisCofinsAppService, TributacaoPisCofinsDefaultAppService>();
            _container.RegisterType<ITributacaoFederalAppService, TributacaoFederalDefaultAppService>();
            _container.RegisterType<IUnidadeMedidaAppService, UnidadeMedidaAppService>();
            _container.RegisterType<IMarcaAppService, MarcaDefaultAppService>();
            _container.RegisterType<IGrupoAppService, GrupoAppService>();
            _container.RegisterType<ILinhaColunaGradeAppService, LinhaColunaGradeDefaultAppService>();
            _container.RegisterType<IGradeAppService, GradeDefaultAppService>();
            _container.RegisterType<IImpressoraAppService, ImpressoraDefaultAppService>();
            _container.RegisterType<ISetorAppService, SetorDefaultAppService>();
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
            // PessoaAppService is transient, but the IPessoaService it receives is registered as a
            // container-wide singleton, so every PessoaAppService shares one PessoaService
            // instance.
            _container.RegisterType<IPessoaAppService, PessoaAppService>();
            _container.RegisterType<IUsuarioAppService, UsuarioDefaultAppService>();
            _container.RegisterType<IPlanoContaAppService, PlanoContaAppService>();
            _container.RegisterType<ICentroCustoAppService, CentroDeCustoDefaultAppService>();
            _container.RegisterType<IFormaPagamentoAppService, FormaPagamentoDefaultAppService>();
            _container.RegisterType<IContaAppService, ContaDefaultAppService>();
            _container.RegisterType<ISequenciaMovimentacaoAppService, SequenciaMovimentacaoDefaultAppService>();
            _container.RegisterType<IMovimentacaoAppService, MovimentacaoDefaultAppService>();
            _container.RegisterType<IFarmaciaPopularAppService, FarmaciaPopularDefaultAppService>();
            _container.RegisterType<IReceitaAppService, ReceitaDefaultAppService>();
            _container.RegisterType<IInutilizacaoAppService, InutilizacaoDefaultAppService>();
            _container.RegisterType<IEtiquetaConfiguracaoAppService, EtiquetaConfiguracaoDefaultAppService>();
            _container.RegisterType<IArquivoDocumentoFiscalEletronicoAppService, ArquivoDocumentoFiscalEletronicoDefaultAppService>();
            _container.RegisterType<IObjetoAppService, ObjetoDefaultAppService>();
            // PagamentoRecebimentoAppService takes three system services, and Unity injects all of
            // them through its constructor, so each must be registered on this container.
            _container.RegisterType<IPagamentoRecebimentoAppService, PagamentoRecebimentoAppService>();
            _container.RegisterType<IComissaoAppService, ComissaoDefaultAppService>();
            _container.RegisterType<IEmailModeloAppService, EmailModeloDefaultAppService>();
            _container.RegisterType<IMovimentoContaAppService, MovimentoContaDefaultAppService>();
            _container.RegisterType<IConfiguracaoAppService, ConfiguracaoDefaultAppService>();
            
            _container.RegisterType<IInicializacaoAppService, InicializacaoDefaultAppService>();
            _container.RegisterType<IJornadaAppService, JornadaDefaultAppService>();
            _container.RegisterType<ITurnoAppService, TurnoDefaultAppService>();
            _container.RegisterType<IRegistroRzAppService, RegistroRzDefaultAppService>();
            _container.RegisterType<IFinalizacaoAppService, FinalizacaoDefaultAppService>();
        }
    }
}
