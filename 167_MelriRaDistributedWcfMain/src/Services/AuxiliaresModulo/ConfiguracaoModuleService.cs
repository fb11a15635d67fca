/*
 * Exposes the configuration operations of a WCF endpoint by forwarding each call to
 * IConfiguracaoAppService and adding the caller's IUsuarioIdentity to every call except
 * ContarCodigosInvalidosParaBalanca. The class keeps no state beyond its two injected
 * dependencies, which are set once in the constructor and only read afterwards, so its operations
 * need no particular call order. Salvar is the only operation with Permissao attributes of its
 * own; the read operations rely on the class-level attributes alone. The e-mail getters await the
 * app service and return its ConfiguracaoEmailDto unchanged, while Obter, ObterConfiguracaoEmail
 * and the two integer queries run synchronously.
 */
using System.ServiceModel;
using MelriRa.Application.Core.Contracts.ConfiguracoesModulo;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Security.Permissions;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Movimentacoes;

namespace MelriRa.Distributed.Wcf.Main.Services.AuxiliaresModulo
{
    /// <summary>
    /// PerCall gives each request its own instance, so the readonly fields below are never shared
    /// between requests through this object. ConcurrencyMode.Multiple lets WCF dispatch calls
    /// without serializing them.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class ConfiguracaoModuleService : IConfiguracaoModuleService
    {
        /// <summary>
        /// Every operation goes through this app service; the WCF layer adds no logic of its own
        /// beyond choosing which identity data to pass.
        /// </summary>
        private readonly IConfiguracaoAppService _configuracaoAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        /// <summary>
        /// Both dependencies arrive by constructor injection and are assigned only here, which is
        /// why they can be readonly.
        /// </summary>
        public ConfiguracaoModuleService(IConfiguracaoAppService configuracaoAppService, IUsuarioIdentity usuarioIdentity)
        {
            _configuracaoAppService = configuracaoAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// Two demands are declared on module 31, one with Direito 2 and one with Direito 3. How
        /// the two combine is decided by the Permissao attribute, not by this method.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 31, Direito = 2)]
        [Permissao(SecurityAction.Demand, Modulo = 31, Direito = 3)]
        public void Salvar(ConfiguracaoDto configuracao)
        {
            // The DTO is passed through exactly as received; this layer does no checking of its
            // own.
            _configuracaoAppService.Salvar(configuracao, _usuarioIdentity);
        }

        public ConfiguracaoDto Obter()
        {
            return _configuracaoAppService.Obter(_usuarioIdentity);
        }

        public ConfiguracaoEmailDto ObterConfiguracaoEmail()
        {
            return _configuracaoAppService.ObterConfiguracaoEmail(_usuarioIdentity);
        }

        /// <summary>
        /// Each async getter awaits the app-service task and returns its result. An exception from
        /// that task is rethrown through this method's own task to the WCF caller.
        /// </summary>
        public async Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailReciboAsync()
        {
            return await _configuracaoAppService.ObterConfiguracaoEmailRecibo(_usuarioIdentity);
        }

        public async Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailComprovanteEntregaAsync()
        {
            return await _configuracaoAppService.ObterConfiguracaoEmailComprovanteEntrega(_usuarioIdentity);
        }

        public async Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailBoletoAsync()
        {
            return await _configuracaoAppService.ObterConfiguracaoEmailBoleto(_usuarioIdentity);
        }

        /// <summary>
        /// This is the only e-mail getter that takes an argument. The movement DTO from the client
        /// is forwarded ahead of the identity, and this is the only app-service call here that
        /// carries the Async suffix.
        /// </summary>
        public async Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailBoletoParaFaturaAsync(MovimentacaoDto dto)
        {
            return await _configuracaoAppService.ObterConfiguracaoEmailBoletoParaFaturaAsync(dto, _usuarioIdentity);
        }

        public async Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailDavAsync()
        {
            return await _configuracaoAppService.ObterConfiguracaoEmailDav(_usuarioIdentity);
        }

        public async Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailDavOsAsync()
        {
            return await _configuracaoAppService.ObterConfiguracaoEmailDavOs(_usuarioIdentity);
        }

        public async Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailOrcamentoAsync()
        {
            return await _configuracaoAppService.ObterConfiguracaoEmailOrcamento(_usuarioIdentity);
        }

        public async Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailNfeAsync()
        {
            return await _configuracaoAppService.ObterConfiguracaoEmailNfe(_usuarioIdentity);
        }

        public async Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailNfseAsync()
        {
            return await _configuracaoAppService.ObterConfiguracaoEmailNfse(_usuarioIdentity);
        }

        public async Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailNfseCanceladaAsync()
        {
            return await _configuracaoAppService.ObterConfiguracaoEmailNfseCancelada(_usuarioIdentity);
        }

        public async Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailCceAsync()
        {
            return await _configuracaoAppService.ObterConfiguracaoEmailCce(_usuarioIdentity);
        }

        public async Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailNfeCanceladaAsync()
        {
            return await _configuracaoAppService.ObterConfiguracaoEmailNfeCancelada(_usuarioIdentity);
        }

        public async Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailSatAsync()
        {
            return await _configuracaoAppService.ObterConfiguracaoEmailSat(_usuarioIdentity);
        }

        public async Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailSatCanceladoAsync()
        {
            return await _configuracaoAppService.ObterConfiguracaoEmailSatCancelado(_usuarioIdentity);
        }

        public async Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailPedidoCompraAsync()
        {
            return await _configuracaoAppService.ObterConfiguracaoEmailPedidoCompra(_usuarioIdentity);
        }

        public async Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailCotacaoAsync()
        {
            return await _configuracaoAppService.ObterConfiguracaoEmailCotacao(_usuarioIdentity);
        }

        public async Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailCobrancaInadimplenteAsync()
        {
            return await _configuracaoAppService.ObterConfiguracaoEmailCobrancaInadimplente(_usuarioIdentity);
        }

        public async Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailCobrancaAdimplenteAsync()
        {
            return await _configuracaoAppService.ObterConfiguracaoEmailCobrancaAdimplente(_usuarioIdentity);
        }

        /// <summary>
        /// Unlike every other operation in this class, the identity is not forwarded. As far as
        /// this layer is concerned, the count depends only on quantidadeDigitos.
        /// </summary>
        public int ContarCodigosInvalidosParaBalanca(int quantidadeDigitos)
        {
            return _configuracaoAppService.ContarCodigosInvalidosParaBalanca(quantidadeDigitos);
        }

        /// <summary>
        /// Returns the app service's int unchanged; this layer gives the value no meaning of its
        /// own.
        /// </summary>
        public int ObterInformacaoCodigoBarras()
        {
            return _configuracaoAppService.ObterInformacaoCodigoBarras(_usuarioIdentity);
        }

        /// <summary>
        /// The CT-e and MDF-e getters follow the same await-and-return pattern as the getters
        /// above.
        /// </summary>
        public async Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailCteAsync()
        {
            return await _configuracaoAppService.ObterConfiguracaoEmailCte(_usuarioIdentity);
        }

        public async Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailCteCanceladoAsync()
        {
            return await _configuracaoAppService.ObterConfiguracaoEmailCteCancelado(_usuarioIdentity);
        }

        public async Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailMdfeAsync()
        {
            return await _configuracaoAppService.ObterConfiguracaoEmailMdfe(_usuarioIdentity);
        }
    }
}
