/*
 * Maps each application-service interface used by the framework to an implementation class in the
 * Unity container given to the constructor. Nothing is registered until RegisterTypes is called,
 * so it must run before any of these interfaces is resolved. None of these mappings passes a
 * lifetime manager, so Unity's default transient lifetime applies: each Resolve builds a new
 * instance, and that instance's constructor dependencies are resolved from the same container.
 */
using TalriBex.Framework.AppServices.Default;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.AppServices.Types;
using TalriBex.FrameworkDbf.Services;
using Microsoft.Practices.Unity;

namespace TalriBex.FrameworkDbf
{
    /// <summary>
    /// Hooks into the framework's registration scheme by overriding RegisterTypes from
    /// RegisterTypeServiceBase.
    /// </summary>
    public class RegisterTypeAppService : RegisterTypeServiceBase
    {
        /// <summary>
        /// This class only adds mappings to the container; it does not create or dispose it.
        /// </summary>
        private readonly IUnityContainer _container;
        public RegisterTypeAppService(IUnityContainer container)
        {
            _container = container;
        }

        /// <summary>
        /// In Unity, a later unnamed registration for the same interface replaces an earlier one.
        /// Calling this before or after another registrar therefore decides which implementation
        /// wins for any interface both of them map. Calling it twice registers the same pairs
        /// again.
        /// </summary>
        public override void RegisterTypes()
        {
            // EmitenteAppService, GrupoAppService and MarcaAppService are the DBF-backed classes
            // from this project's Services namespace; they take a DbfContext, or a concrete
            // service plus a Relacao collection, from the container.
            _container.RegisterType<IEmitenteAppService, EmitenteAppService>();
            _container.RegisterType<IOperacaoFiscalAppService, OperacaoFiscalAppService>();
            _container.RegisterType<ITipoPersonalizadoAppService, TipoPersonalizadoDefaultAppService>();
            _container.RegisterType<ITributacaoMunicipalAppService, TributacaoMunicipalDefaultAppService>();
            _container.RegisterType<ITributacaoEstadualAppService, TributacaoEstadualAppService>();
            _container.RegisterType<ITributacaoIpiAppService, TributacaoIpiDefaultAppService>();
            _container.RegisterType<ITributacaoPisCofinsAppService, TributacaoPisCofinsDefaultAppService>();
            _container.RegisterType<ITributacaoFederalAppService, TributacaoFederalDefaultAppService>();
            _container.RegisterType<IUnidadeMedidaAppService, UnidadeMedidaAppService>();
            // Resolving IMarcaAppService or IGrupoAppService makes the container build
            // MarcaService or GrupoService and an IEnumerable<Relacao>. Both must therefore be
            // resolvable at that moment, or the resolve fails.
            _container.RegisterType<IMarcaAppService, MarcaAppService>();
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
            _container.RegisterType<IRelacaoProdutoFornecedorAppService, RelacaoProdutoFornecedorDefaultAppService>();
            _container.RegisterType<IProfissaoAppService, ProfissaoDefaultAppService>();
            _container.RegisterType<IPessoaAppService, PessoaAppService>();
            _container.RegisterType<IUsuarioAppService, UsuarioDefaultAppService>();
            _container.RegisterType<IPlanoContaAppService, PlanoContaDefaultAppService>();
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
            _container.RegisterType<IPagamentoRecebimentoAppService, PagamentoRecebimentoDefaultAppService>();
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
