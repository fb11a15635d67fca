/*
 * Maps each application-service interface to its concrete class in a Unity container. After the
 * mapping, resolving an interface such as IContaAppService builds the mapped class and fills its
 * constructor from the same container. RegisterTypes must run before any of these interfaces is
 * resolved. The classes' own dependencies, such as IContaService for ContaAppService, are mapped
 * by RegisterTypeSystemService. Unity looks those up only at resolve time, so the two registration
 * classes may run in either order. No lifetime manager is given, so Unity creates a new instance
 * on every resolve.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.AppServices.Types;
using TalriBex.FrameworkSic.Services;
using Microsoft.Practices.Unity;
using TalriBex.ServicesSic;
using TalriBex.Framework.AppServices.Default;

namespace TalriBex.FrameworkSic
{
    public class RegisterTypeAppService : RegisterTypeServiceBase
    {
        /// <summary>
        /// Container supplied by the caller. Registrations are written into it, so every component
        /// resolving from this container sees them.
        /// </summary>
        private readonly IUnityContainer _container;

        public RegisterTypeAppService(IUnityContainer container)
        {
            _container = container;
        }

        /// <summary>
        /// Each line adds one interface-to-class mapping. Registering an interface that already has
        /// a mapping in this container replaces the earlier one, so a later call can swap in
        /// another implementation for the same interface.
        /// </summary>
        public override void RegisterTypes()
        {
            #region Registro Services Padrão

            // EmitenteAppService and OperacaoFiscalAppService take IEmitenteService and
            // IProdutoService in their constructors, and those come from the
            // RegisterTypeSystemService mappings. Without those mappings, resolving these
            // interfaces fails because Unity cannot build an unmapped interface.
            _container.RegisterType<IEmitenteAppService, EmitenteAppService>();
            _container.RegisterType<IOperacaoFiscalAppService, OperacaoFiscalAppService>();
            _container.RegisterType<ITipoPersonalizadoAppService, TipoPersonalizadoDefaultAppService>();
            _container.RegisterType<ITributacaoMunicipalAppService, TributacaoMunicipalDefaultAppService>();
            _container.RegisterType<ITributacaoEstadualAppService, TributacaoEstadualAppService>();
            _container.RegisterType<ITributacaoIpiAppService, TributacaoIpiDefaultAppService>();
            _container.RegisterType<ITributacaoPisCofinsAppService, TributacaoPisCofinsDefaultAppService>();
            _container.RegisterType<ITributacaoFederalAppService, TributacaoFederalDefaultAppService>();
            _container.RegisterType<IUnidadeMedidaAppService, UnidadeMedidaAppService>();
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
            // ContaAppService needs IContaService. MovimentoContaAppService further down needs
            // both IMovimentoContaService and IContaService, so both system mappings must be
            // present.
            _container.RegisterType<IContaAppService, ContaAppService>();
            _container.RegisterType<ISequenciaMovimentacaoAppService, SequenciaMovimentacaoDefaultAppService>();
            _container.RegisterType<IMovimentacaoAppService, MovimentacaoDefaultAppService>();
            _container.RegisterType<IFarmaciaPopularAppService, FarmaciaPopularDefaultAppService>();
            _container.RegisterType<IReceitaAppService, ReceitaDefaultAppService>();
            _container.RegisterType<IInutilizacaoAppService, InutilizacaoDefaultAppService>();
            _container.RegisterType<IEtiquetaConfiguracaoAppService, EtiquetaConfiguracaoDefaultAppService>();
            _container.RegisterType<IArquivoDocumentoFiscalEletronicoAppService, ArquivoDocumentoFiscalEletronicoDefaultAppService>();
            _container.RegisterType<IObjetoAppService, ObjetoDefaultAppService>();
            _container.RegisterType<IPagamentoRecebimentoAppService, PagamentoRecebimentoAppService>();
            _container.RegisterType<IComissaoAppService, ComissaoDefaultAppService>();
            _container.RegisterType<IEmailModeloAppService, EmailModeloDefaultAppService>();
            _container.RegisterType<IMovimentoContaAppService, MovimentoContaAppService>();
            _container.RegisterType<IConfiguracaoAppService, ConfiguracaoDefaultAppService>();
            _container.RegisterType<IJornadaAppService, JornadaDefaultAppService>();
            _container.RegisterType<ITurnoAppService, TurnoDefaultAppService>();

            // InicializacaoAppService only forwards to IInicializacaoService, so this mapping
            // works once that system service is registered.
            _container.RegisterType<IInicializacaoAppService, InicializacaoAppService>();
            _container.RegisterType<IRegistroRzAppService, RegistroRzDefaultAppService>();
            _container.RegisterType<IFinalizacaoAppService, FinalizacaoDefaultAppService>();
            #endregion
        }
    }
}
