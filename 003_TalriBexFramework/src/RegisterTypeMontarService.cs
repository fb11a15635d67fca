/*
 * Registers a set of service interfaces against their concrete classes in a Unity container that
 * the caller supplies, so that later resolutions of those interfaces from that container yield
 * these implementations. The container is stored by the constructor, but nothing is registered
 * until RegisterTypes runs, so that call must come before any of these interfaces is resolved.
 */
using TalriBex.Framework.Services;
using TalriBex.Framework.AppServices.Types;
using TalriBex.Framework.Services.Interfaces;
using TalriBex.Framework.Services.Interfaces.Util;
using TalriBex.Framework.Services.Util;
using Microsoft.Practices.Unity;

namespace TalriBex.Framework
{
    /// <summary>
    /// Subclass of RegisterTypeServiceBase whose only work is the RegisterTypes override below,
    /// applied to the container it was built with.
    /// </summary>
    public class RegisterTypeMontarService : RegisterTypeServiceBase
    {
        /// <summary>
        /// Supplied from outside and kept for the object's lifetime; this class neither creates nor
        /// disposes it, so registrations land in whatever container the caller owns.
        /// </summary>
        private readonly IUnityContainer _container;

        public RegisterTypeMontarService(IUnityContainer container) {
            // No null check here; a null container is only noticed when RegisterTypes first calls
            // through _container and throws a NullReferenceException.
            _container = container;
        }

        /// <summary>
        /// Each mapping is registered without a lifetime manager, so Unity's default applies and
        /// every resolve builds a new instance. Order between lines does not matter except for the
        /// same interface, where a later registration replaces the earlier one.
        /// </summary>
        public override void RegisterTypes()
        {
            // A registration only records the mapping; no implementation is constructed here, so a
            // class whose constructor dependencies cannot be resolved fails at resolve time, not
            // during this method.
            _container.RegisterType<IMontarEmitenteService, MontarEmitenteService>();
            _container.RegisterType<IMontarOperacaoFiscalService, MontarOperacaoFiscalService>();
            _container.RegisterType<IMontarTipoPersonalizadoService, MontarTipoPersonalizadoService>();
            _container.RegisterType<IMontarTributacaoMunicipalService, MontarTributacaoMunicipalService>();
            _container.RegisterType<IMontarTributacaoEstadualService, MontarTributacaoEstadualService>();
            _container.RegisterType<IMontarTributacaoIpiService, MontarTributacaoIpiService>();
            _container.RegisterType<IMontarTributacaoPisCofinsService, MontarTributacaoPisCofinsService>();
            _container.RegisterType<IMontarTributacaoFederalService, MontarTributacaoFederalService>();
            _container.RegisterType<IMontarUnidadeMedidaService, MontarUnidadeMedidaService>();
            _container.RegisterType<IMontarIndiceCalculoPrecoCustoService, MontarIndiceCalculoPrecoCustoService>();
            _container.RegisterType<IMontarIndiceCalculoPrecoVendaService, MontarIndiceCalculoPrecoVendaService>();
            _container.RegisterType<IMontarMarcaService, MontarMarcaService>();
            _container.RegisterType<IMontarGrupoService, MontarGrupoService>();
            // Interface and class names differ here: the interface ending in GradeService is
            // served by MontarLinhaColunaService, so renaming either type must keep this pairing.
            _container.RegisterType<IMontarLinhaColunaGradeService, MontarLinhaColunaService>();
            _container.RegisterType<IMontarGradeService, MontarGradeService>();
            _container.RegisterType<IMontarImpressoraService, MontarImpressoraService>();
            _container.RegisterType<IMontarSetorService, MontarSetorService>();
            _container.RegisterType<IMontarPessoaService, MontarPessoaService>();
            _container.RegisterType<IMontarProdutoServicoEmpresaService, MontarProdutoServicoEmpresaService>();
            _container.RegisterType<IMontarPromocaoService, MontarPromocaoService>();
            _container.RegisterType<IMontarTabelaPrecoService, MontarTabelaPrecoService>();
            _container.RegisterType<IMontarKitService, MontarKitService>();
            _container.RegisterType<IMontarFatorConversaoService, MontarFatorConversaoService>();
            _container.RegisterType<IMontarBicoService, MontarBicoService>();
            _container.RegisterType<IMontarRelacaoProdutoFornecedorService, MontarRelacaoProdutoFornecedorService>();
            _container.RegisterType<IMontarProfissaoService, MontarProfissaoService>();
            _container.RegisterType<IMontarPessoaService, MontarPessoaService>();
            _container.RegisterType<IMontarUsuarioService, MontarUsuarioService>();
            _container.RegisterType<IMontarPlanoContaService, MontarPlanoContaService>();
            _container.RegisterType<IMontarCentroCustoService, MontarCentroCustoService>();
            _container.RegisterType<IMontarFormaPagamentoService, MontarFormaPagamentoService>();
            _container.RegisterType<IMontarContaService, MontarContaService>();
            _container.RegisterType<IMontarPagamentoRecebimentoService, MontarPagamentoRecebimentoService>();
            _container.RegisterType<IMontarSequenciaMovimentacaoService, MontarSequenciaMovimentacaoService>();
            _container.RegisterType<IMontarMovimentacaoService, MontarMovimentacaoService>();
            _container.RegisterType<IMontarRegistroRzService, MontarRegistroRzService>();
            _container.RegisterType<IMontarFarmaciaPopularService, MontarFarmaciaPopularService>();
            _container.RegisterType<IMontarReceitaService, MontarReceitaService>();
            _container.RegisterType<IMontarInutilizacaoService, MontarInutilizacaoService>();
            _container.RegisterType<IMontarEtiquetaConfiguracaoService, MontarEtiquetaConfiguracaoService>();
            _container.RegisterType<IMontarComissaoService, MontarComissaoService>();
            _container.RegisterType<IMontarObjetoService, MontarObjetoService>();
            _container.RegisterType<IMontarEmailModeloService, MontarEmailModeloService>();
            _container.RegisterType<IMontarConfiguracaoService, MontarConfiguracaoService>();
            _container.RegisterType<IMontarMovimentoContaService, MontarMovimentoContaService>();
            _container.RegisterType<IMontarInicializacaoService, MontarInicializacaoService>();
            _container.RegisterType<IMontarJornadaService, MontarJornadaService>();
            _container.RegisterType<IMontarTurnoService, MontarTurnoService>();
            _container.RegisterType<IMontarFinalizacaoService, MontarFinalizacaoService>();
            // IServidorService is registered in this same pass, so code resolving it from this
            // container also depends on RegisterTypes having run.
            _container.RegisterType<IServidorService, ServidorService>();
            _container.RegisterType<IMontarTanqueService, MontarTanqueService>();
        }
    }
}
