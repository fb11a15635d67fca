/*
 * Binds each application-service interface to a concrete class in the Unity container, so that
 * resolving the interface later yields the class chosen here. The caller supplies the container,
 * and RegisterTypes, which overrides the RegisterTypeServiceBase contract, writes into it. No
 * mapping here passes a lifetime manager, so Unity's default transient lifetime applies and each
 * resolve builds a new instance. Unity injects these classes' constructor dependencies, such as
 * IEmitenteService or IGrupoService, so those interfaces must be registered in the same container
 * before any of these types is resolved.
 */
using TalriBex.Framework.AppServices.Default;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.AppServices.Types;
using TalriBex.FrameworkRalnora.Services;
using Microsoft.Practices.Unity;

namespace TalriBex.FrameworkRalnora
{
    public class RegisterTypeAppService : RegisterTypeServiceBase
    {
        /// <summary>
        /// This is the container the caller passed in. Registrations change it in place and apply
        /// to every later resolve against it.
        /// </summary>
        private readonly IUnityContainer _container;

        /// <summary>
        /// Nothing is registered at construction time. The mappings exist only after RegisterTypes
        /// has run on this instance.
        /// </summary>
        public RegisterTypeAppService(IUnityContainer container)
        {
            _container = container;
        }

        /// <summary>
        /// Each interface here is mapped once. A second unnamed registration for the same interface
        /// would replace the first, so calling this again re-applies the same mappings rather than
        /// adding duplicates.
        /// </summary>
        public override void RegisterTypes()
        {
            // When IEmitenteAppService is resolved, Unity fills the IEmitenteService constructor
            // argument from whatever mapping the container holds at that moment, so this line
            // alone is not enough to resolve it.
            _container.RegisterType<IEmitenteAppService, EmitenteAppService>();
            _container.RegisterType<IOperacaoFiscalAppService, OperacaoFiscalAppService>();

            #region COMPLEMENTARES

            // The order of entries in this group does not matter, because each line is
            // independent. Changing the class on one line changes what every consumer of that
            // interface receives.
            _container.RegisterType<ITipoPersonalizadoAppService, TipoPersonalizadoDefaultAppService>();
            _container.RegisterType<ITributacaoMunicipalAppService, TributacaoMunicipalDefaultAppService>();
            _container.RegisterType<ITributacaoEstadualAppService, TributacaoEstadualAppService>();
            _container.RegisterType<ITributacaoIpiAppService, TributacaoIpiAppService>();
            _container.RegisterType<ITributacaoPisCofinsAppService, TributacaoPisCofinsAppService>();
            _container.RegisterType<ITributacaoFederalAppService, TributacaoFederalAppService>();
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
            _container.RegisterType<IKitAppService, KitDefaultAppService>();
            _container.RegisterType<IFatorConversaoAppService, FatorConversaoDefaultAppService>();
            _container.RegisterType<IBicoAppService, BicoDefaultAppService>();
            _container.RegisterType<ITanqueAppService, TanqueDefaultAppService>();
            _container.RegisterType<IRelacaoProdutoFornecedorAppService, RelacaoProdutoFornecedorAppService>();
            _container.RegisterType<IProfissaoAppService, ProfissaoDefaultAppService>();
            _container.RegisterType<IPessoaAppService, PessoaAppService>();
            _container.RegisterType<IUsuarioAppService, UsuarioDefaultAppService>();
            _container.RegisterType<IPlanoContaAppService, PlanoContaAppService>();
            // CentroCustoAppService needs ICentroCustoService, which RegisterTypeSystemService
            // registers as a single shared instance. Every transient CentroCustoAppService
            // therefore wraps that same service object.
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
            _container.RegisterType<IObjetoAppService, ObjetoDefaultAppService>();
            _container.RegisterType<IPagamentoRecebimentoAppService, PagamentoRecebimentoAppService>();
            _container.RegisterType<IComissaoAppService, ComissaoDefaultAppService>();
            _container.RegisterType<IEmailModeloAppService, EmailModeloDefaultAppService>();
            _container.RegisterType<IMovimentoContaAppService, MovimentoContaDefaultAppService>();

            #endregion

            #region INICIALIZACAO SISTEMA
            // ConfiguracaoAppService has no constructor parameters, so it resolves even if no
            // system-service registration has run.
            _container.RegisterType<IConfiguracaoAppService, ConfiguracaoAppService>();
            // InicializacaoAppService needs IInicializacaoService. Resolving it before that
            // interface is registered fails, because Unity cannot construct an interface.
            _container.RegisterType<IInicializacaoAppService, InicializacaoAppService>();
            #endregion

            #region CAIXA
            _container.RegisterType<IJornadaAppService, JornadaDefaultAppService>();
            _container.RegisterType<ITurnoAppService, TurnoDefaultAppService>();
            #endregion

            // These two mappings sit outside any region but follow the same transient default as
            // the others.
            _container.RegisterType<IRegistroRzAppService, RegistroRzDefaultAppService>();
            _container.RegisterType<IFinalizacaoAppService, FinalizacaoDefaultAppService>();
        }
    }
}
