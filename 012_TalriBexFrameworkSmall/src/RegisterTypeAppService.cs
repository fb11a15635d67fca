/*
 * Maps each application-service interface to a concrete class in a caller-supplied Unity
 * container, so that later Resolve calls for those interfaces build the mapped class. None of
 * these registrations passes a lifetime manager, so Unity's default transient lifetime applies and
 * every resolve creates a new instance. Registration only records the mapping; constructor
 * dependencies of the mapped classes are looked up later, at resolve time. Some targets come from
 * the local Services namespace and the rest from the Framework.AppServices.Default namespace.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.AppServices.Types;
using TalriBex.FrameworkSmall.Services;
using Microsoft.Practices.Unity;

namespace TalriBex.FrameworkSmall
{
    public class RegisterTypeAppService : RegisterTypeServiceBase
    {
        /// <summary>
        /// Container owned by the caller; this class only adds mappings to it and never disposes
        /// it.
        /// </summary>
        private readonly IUnityContainer _container;

        public RegisterTypeAppService(IUnityContainer container)
        {
            _container = container;
        }

        /// <summary>
        /// Several local implementations mapped here take system-service interfaces in their
        /// constructors, and those interfaces are mapped by RegisterTypeSystemService. Both
        /// registration passes must therefore have run on the same container before these app
        /// services are resolved. The order of the two passes does not matter, because Unity builds
        /// dependencies only when resolving.
        /// </summary>
        public override void RegisterTypes()
        {
            // EmitenteAppService needs IEmitenteService from the system registrations, which is
            // itself transient, so each resolve here also builds a new EmitenteService.
            _container.RegisterType<IEmitenteAppService, EmitenteAppService>();

            // OperacaoFiscalAppService has no constructor parameters, so resolving it depends on
            // no other registration.
            _container.RegisterType<IOperacaoFiscalAppService, OperacaoFiscalAppService>();
            _container.RegisterType<ITipoPersonalizadoAppService, Framework.AppServices.Default.TipoPersonalizadoDefaultAppService>();
            _container.RegisterType<ITributacaoMunicipalAppService, Framework.AppServices.Default.TributacaoMunicipalDefaultAppService>();
            _container.RegisterType<ITributacaoEstadualAppService, TributacaoEstadualAppService>();
            _container.RegisterType<ITributacaoIpiAppService, TributacaoIpiAppService>();
            _container.RegisterType<ITributacaoPisCofinsAppService, TributacaoPisCofinsAppService>();
            _container.RegisterType<ITributacaoFederalAppService, TributacaoFederalAppService>();
            _container.RegisterType<IUnidadeMedidaAppService, UnidadeMedidaAppService>();
            _container.RegisterType<IMarcaAppService, Framework.AppServices.Default.MarcaDefaultAppService>();
            // GrupoAppService needs IGrupoService, which is a container singleton, so every new
            // GrupoAppService shares one GrupoService.
            _container.RegisterType<IGrupoAppService, GrupoAppService>();
            _container.RegisterType<ILinhaColunaGradeAppService, Framework.AppServices.Default.LinhaColunaGradeDefaultAppService>();
            _container.RegisterType<IGradeAppService, Framework.AppServices.Default.GradeDefaultAppService>();
            _container.RegisterType<IImpressoraAppService, Framework.AppServices.Default.ImpressoraDefaultAppService>();
            _container.RegisterType<ISetorAppService, Framework.AppServices.Default.SetorDefaultAppService>();
            _container.RegisterType<IIndiceCalculoPrecoDeCustoAppService, Framework.AppServices.Default.IndiceCalculoPrecoDeCustoDefaultAppService>();
            _container.RegisterType<IIndiceCalculoPrecoDeVendaAppService, Framework.AppServices.Default.IndiceCalculoPrecoDeVendaDefaultAppService>();
            // ProdutoServicoEmpresaAppService needs five system services (stock, federal and state
            // taxation, unit of measure and group). All five are container singletons, so each
            // transient instance of it receives the same five service objects.
            _container.RegisterType<IProdutoServicoEmpresaAppService, ProdutoServicoEmpresaAppService>();
            _container.RegisterType<IPromocaoAppService, Framework.AppServices.Default.PromocaoDefaultAppService>();
            _container.RegisterType<ITabelaPrecoAppService, Framework.AppServices.Default.TabelaPrecoDefaultAppService>();
            _container.RegisterType<IKitAppService, Framework.AppServices.Default.KitDefaultAppService>();
            _container.RegisterType<IFatorConversaoAppService, Framework.AppServices.Default.FatorConversaoDefaultAppService>();
            _container.RegisterType<IBicoAppService, Framework.AppServices.Default.BicoDefaultAppService>();
            _container.RegisterType<ITanqueAppService, Framework.AppServices.Default.TanqueDefaultAppService>();
            _container.RegisterType<IRelacaoProdutoFornecedorAppService, Framework.AppServices.Default.RelacaoProdutoFornecedorDefaultAppService>();

            _container.RegisterType<IProfissaoAppService, Framework.AppServices.Default.ProfissaoDefaultAppService>();
            // PessoaAppService is a local implementation; whatever it injects must be mapped on
            // this container before it is resolved.
            _container.RegisterType<IPessoaAppService, PessoaAppService>();
            _container.RegisterType<IUsuarioAppService, Framework.AppServices.Default.UsuarioDefaultAppService>();
            _container.RegisterType<IPlanoContaAppService, Framework.AppServices.Default.PlanoContaDefaultAppService>();
            _container.RegisterType<ICentroCustoAppService, Framework.AppServices.Default.CentroDeCustoDefaultAppService>();
            _container.RegisterType<IFormaPagamentoAppService, Framework.AppServices.Default.FormaPagamentoDefaultAppService>();
            _container.RegisterType<IContaAppService, Framework.AppServices.Default.ContaDefaultAppService>();
            _container.RegisterType<ISequenciaMovimentacaoAppService, Framework.AppServices.Default.SequenciaMovimentacaoDefaultAppService>();
            _container.RegisterType<IMovimentacaoAppService, Framework.AppServices.Default.MovimentacaoDefaultAppService>();
            _container.RegisterType<IFarmaciaPopularAppService, Framework.AppServices.Default.FarmaciaPopularDefaultAppService>();
            _container.RegisterType<IReceitaAppService, Framework.AppServices.Default.ReceitaDefaultAppService>();
            _container.RegisterType<IInutilizacaoAppService, Framework.AppServices.Default.InutilizacaoDefaultAppService>();
            _container.RegisterType<IEtiquetaConfiguracaoAppService, Framework.AppServices.Default.EtiquetaConfiguracaoDefaultAppService>();
            _container.RegisterType<IArquivoDocumentoFiscalEletronicoAppService, Framework.AppServices.Default.ArquivoDocumentoFiscalEletronicoDefaultAppService>();
            _container.RegisterType<IObjetoAppService, Framework.AppServices.Default.ObjetoDefaultAppService>();
            _container.RegisterType<IPagamentoRecebimentoAppService, Framework.AppServices.Default.PagamentoRecebimentoDefaultAppService>();
            _container.RegisterType<IComissaoAppService, Framework.AppServices.Default.ComissaoDefaultAppService>();
            _container.RegisterType<IEmailModeloAppService, Framework.AppServices.Default.EmailModeloDefaultAppService>();
            _container.RegisterType<IMovimentoContaAppService, Framework.AppServices.Default.MovimentoContaDefaultAppService>();
            _container.RegisterType<IConfiguracaoAppService, Framework.AppServices.Default.ConfiguracaoDefaultAppService>();
            _container.RegisterType<IInicializacaoAppService, Framework.AppServices.Default.InicializacaoDefaultAppService>();
            _container.RegisterType<IJornadaAppService, Framework.AppServices.Default.JornadaDefaultAppService>();
            _container.RegisterType<ITurnoAppService, Framework.AppServices.Default.TurnoDefaultAppService>();
            _container.RegisterType<IRegistroRzAppService, Framework.AppServices.Default.RegistroRzDefaultAppService>();
            // A later RegisterType call for the same interface on this container replaces that
            // interface's unnamed mapping. Any custom mapping for these interfaces therefore has
            // to be registered after this method runs.
            _container.RegisterType<IFinalizacaoAppService, Framework.AppServices.Default.FinalizacaoDefaultAppService>();
        }
    }
}
