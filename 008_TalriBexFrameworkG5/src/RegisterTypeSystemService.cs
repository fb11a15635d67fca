/*
 * Maps each service interface from the service layer to its concrete class in a Unity container,
 * so code that resolves one of these interfaces from that container gets the matching
 * implementation with its own constructor dependencies filled in by Unity. The container comes in
 * through the constructor and is kept only so that RegisterTypes can write every mapping into it
 * in one pass. RegisterTypes has to run before any of these interfaces is resolved, because Unity
 * cannot build an interface it holds no mapping for.
 */
using TalriBex.Framework.AppServices.Types;
using TalriBex.ServiceG5.Services;
using TalriBex.ServiceG5.Services.Interfaces;
using Microsoft.Practices.Unity;

namespace TalriBex.FrameworkG5
{
    /// <summary>
    /// Overrides the registration hook of RegisterTypeServiceBase and holds no state beyond the
    /// container it writes into.
    /// </summary>
    public class RegisterTypeSystemService : RegisterTypeServiceBase
    {
        /// <summary>
        /// Container shared with the caller; mappings added here are visible to everything else
        /// that resolves from the same container.
        /// </summary>
        private readonly IUnityContainer _container;

        /// <summary>
        /// Receives the container instead of creating one, so the mappings land in whatever
        /// container the caller already uses.
        /// </summary>
        public RegisterTypeSystemService(IUnityContainer container)
        {
            _container = container;
        }

        /// <summary>
        /// Each registration uses Unity's default transient lifetime, so every resolve builds a new
        /// instance rather than handing out a shared one. Registering the same interface again
        /// replaces its earlier default mapping, so running this method twice leaves the same
        /// mappings, and a later registration elsewhere for one of these interfaces overrides the
        /// one made here. The order of the lines does not matter: Unity consults mappings only when
        /// resolving, so a service whose constructor needs one listed further down still resolves.
        /// </summary>
        public override void RegisterTypes()
        {
            _container.RegisterType<IEmitenteService, EmitenteService>();
            _container.RegisterType<IOperacaoFiscalService, OperacaoFiscalService>();
            _container.RegisterType<ITipoPersonalizadoService, TipoPersonalizadoService>();
            _container.RegisterType<ITributacaoMunicipalService, TributacaoMunicipalService>();
            _container.RegisterType<ITributacaoEstadualService, TributacaoEstadualService>();
            _container.RegisterType<ITributacaoIpiService, TributacaoIpiService>();
            _container.RegisterType<ITributacaoPisCofinsService, TributacaoPisCofinsService>();
            _container.RegisterType<ITributacaoFederalService, TributacaoFederalService>();
            _container.RegisterType<IUnidadeMedidaService, UnidadeMedidaService>();
            _container.RegisterType<IMarcaService, MarcaService>();
            _container.RegisterType<IGrupoService, GrupoService>();
            _container.RegisterType<IGradeLinhaService, GradeLinhaService>();
            _container.RegisterType<IGradeColunaService, GradeColunaService>();
            _container.RegisterType<IGradeService, GradeService>();
            _container.RegisterType<IImpressoraService, ImpressoraService>();
            _container.RegisterType<ISetorService, SetorService>();
            _container.RegisterType<IIndiceCalculoPrecoDeCustoService, IndiceCalculoPrecoDeCustoService>();
            _container.RegisterType<IIndiceCalculoPrecoDeVendaService, IndiceCalculoPrecoDeVendaService>();
            _container.RegisterType<IProdutoEServicoService, ProdutoEServicoService>();
            _container.RegisterType<IPromocaoService, PromocaoService>();
            _container.RegisterType<ITabelaPrecoService, TabelaPrecoService>();
            _container.RegisterType<IKitService, KitService>();
            _container.RegisterType<IFatorConversaoService, FatorConversaoService>();
            _container.RegisterType<IBicoService, BicoService>();
            _container.RegisterType<ITanqueService, TanqueService>();
            _container.RegisterType<IRelacaoProdutoFornecedorService, RelacaoProdutoFornecedorService>();
            _container.RegisterType<IProfissaoService, ProfissaoService>();
            _container.RegisterType<IPessoaService, PessoaService>();
            _container.RegisterType<IUsuarioService, UsuarioService>();
            _container.RegisterType<IPlanoDeContaService, PlanoDeContaService>();
            _container.RegisterType<ICentroDeCustoService, CentroDeCustoService>();
            _container.RegisterType<IFormaPagamentoService, FormaPagamentoService>();
            _container.RegisterType<IContaService, ContaService>();
            _container.RegisterType<ISequenciaMovimentacaoService, SequenciaMovimentacaoService>();
            _container.RegisterType<IMovimentacaoService, MovimentacaoService>();
            _container.RegisterType<IFarmaciaPopularService, FarmaciaPopularService>();
            _container.RegisterType<IReceitaService, ReceitaService>();
            _container.RegisterType<IInutilizacaoService, InutilizacaoService>();
            _container.RegisterType<IEtiquetaConfiguracaoService, EtiquetaConfiguracaoService>();
            _container.RegisterType<IMovimentacaoItemService, MovimentacaoItemService>();
            _container.RegisterType<IObjetoService, ObjetoService>();
            _container.RegisterType<IPagamentoRecebimentoService, PagamentoRecebimentoService>();
            _container.RegisterType<IComissaoService, ComissaoService>();
            _container.RegisterType<IEmailModeloService, EmailModeloService>();
            _container.RegisterType<IArquivoDocumentoFiscalEletronicoService, ArquivoDocumentoFiscalEletronicoService>();
            _container.RegisterType<IMovimentoContaService, MovimentoContaService>();
            _container.RegisterType<IConfiguracaoService, ConfiguracaoService>();
            _container.RegisterType<IJornadaService, JornadaService>();
            _container.RegisterType<ITurnoService, TurnoService>();
            _container.RegisterType<IRegistroRzService, RegistroRzService>();
        }
    }
}
