/*
 * Declares the configuration service contract, in which every member except
 * ContarCodigosInvalidosParaBalanca takes an IUsuarioIdentity. Besides saving and reading the
 * whole ConfiguracaoDto, it exposes one ConfiguracaoEmailDto getter per named kind, an int from
 * ObterInformacaoCodigoBarras, a digit-count based int count, and an
 * AutoatendimentoRestauranteMobileDto read. Only ObterConfiguracaoEmail and the non-email members
 * are synchronous; every per-kind email getter returns a Task.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.ConfiguracoesModulo
{
    public interface IConfiguracaoAppService
    {
        /// <summary>
        /// Synchronous write of the whole ConfiguracaoDto; Obter reads a ConfiguracaoDto back using
        /// the same kind of identity argument.
        /// </summary>
        void Salvar(ConfiguracaoDto dto, IUsuarioIdentity usuarioIdentity);
        ConfiguracaoDto Obter(IUsuarioIdentity usuarioIdentity);
        ConfiguracaoEmailDto ObterConfiguracaoEmail(IUsuarioIdentity usuarioIdentity);
        Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailRecibo(IUsuarioIdentity usuarioIdentity);
        Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailComprovanteEntrega(IUsuarioIdentity usuarioIdentity);
        Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailBoleto(IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// The only email getter that also takes a MovimentacaoDto, and the only one whose name
        /// carries the Async suffix.
        /// </summary>
        Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailBoletoParaFaturaAsync(MovimentacaoDto dto, IUsuarioIdentity usuarioIdentity);
        Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailDav(IUsuarioIdentity usuarioIdentity);
        Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailDavOs(IUsuarioIdentity usuarioIdentity);
        Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailOrcamento(IUsuarioIdentity usuarioIdentity);
        Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailNfe(IUsuarioIdentity usuarioIdentity);
        Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailNfeCancelada(IUsuarioIdentity usuarioIdentity);
        Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailPedidoCompra(IUsuarioIdentity usuarioIdentity);
        Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailCotacao(IUsuarioIdentity usuarioIdentity);
        Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailCobrancaInadimplente(IUsuarioIdentity usuarioIdentity);
        Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailCobrancaAdimplente(IUsuarioIdentity usuarioIdentity);
        int ObterInformacaoCodigoBarras(IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// The one member without an IUsuarioIdentity: it receives only a digit count and returns
        /// an int count.
        /// </summary>
        int ContarCodigosInvalidosParaBalanca(int quantidadeDigitos);
        Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailCce(IUsuarioIdentity usuarioIdentity);
        Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailSat(IUsuarioIdentity usuarioIdentity);
        Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailSatCancelado(IUsuarioIdentity usuarioIdentity);
        Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailCte(IUsuarioIdentity usuarioIdentity);
        Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailCteCancelado(IUsuarioIdentity usuarioIdentity);
        Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailMdfe(IUsuarioIdentity usuarioIdentity);
        Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailNfse(IUsuarioIdentity usuarioIdentity);
        Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailNfseCancelada(IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Returns AutoatendimentoRestauranteMobileDto rather than ConfiguracaoEmailDto, and is
        /// synchronous.
        /// </summary>
        AutoatendimentoRestauranteMobileDto ObterConfiguracaoAutoatendimento(IUsuarioIdentity usuarioIdentity);
    }
}
