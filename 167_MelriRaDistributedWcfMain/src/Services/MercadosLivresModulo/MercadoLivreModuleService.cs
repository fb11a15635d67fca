/*
 * Exposes the marketplace integration as a WCF service. Each operation takes the current user's
 * company id and user name from the injected identity and forwards them, with the caller's data,
 * to the application service. It covers generating a financial movement from a marketplace order,
 * storing, reading and deleting the integration token, and fetching an invoice XML by order id.
 */
using MelriRa.Application.Core.Contracts.MercadosLivresModulo;
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using MelriRa.Application.Main.Dto.MercadosLivres;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.MercadosLivresModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.MercadoLivre.Classes.Pedidos;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Services.MercadosLivresModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class MercadoLivreModuleService : IMercadoLivreModuleService
    {
        private readonly IUsuarioIdentity _usuarioIdentity;
        private readonly IMercadoLivreAppService _appService;

        public MercadoLivreModuleService(IUsuarioIdentity usuarioIdentity, IMercadoLivreAppService appService)
        {
            _usuarioIdentity = usuarioIdentity;
            _appService = appService;
        }

        /// <summary>
        /// This operation demands module 116, while the token and XML operations demand module 114.
        /// </summary>
        [Permissao(System.Security.Permissions.SecurityAction.Demand, Modulo = 116, Direito = 72)]
        public async Task<MovimentacaoDto> GerarMovimentacao(Order order, PlanoContaDto planoConta, CentroCustoDto centroCusto, bool gerarNfe = false)
        {
            // The plan, cost centre and gerarNfe flag are forwarded as given, and gerarNfe is
            // false when the caller omits it.
            return await _appService.GerarMovimentacao(order, _usuarioIdentity.IdEmpresa, _usuarioIdentity.NomeUsuario, planoConta, centroCusto, gerarNfe);
        }

        [Permissao(System.Security.Permissions.SecurityAction.Demand, Modulo = 114, Direito = 1)]
        public async Task<TokenDto> SalvarToken(TokenDto dto)
        {
            return await _appService.SalvarToken(dto, _usuarioIdentity.IdEmpresa, _usuarioIdentity.NomeUsuario);
        }

        /// <summary>
        /// This operation is synchronous and has no Permissao demand; the token is looked up by the
        /// identity's company id and user name.
        /// </summary>
        public TokenDto ObterToken()
        {
            return _appService.ObterToken(_usuarioIdentity.IdEmpresa, _usuarioIdentity.NomeUsuario);
        }

        [Permissao(System.Security.Permissions.SecurityAction.Demand, Modulo = 114, Direito = 1)]
        public void ExcluirToken()
        {
            _appService.ExcluirToken(_usuarioIdentity.IdEmpresa, _usuarioIdentity.NomeUsuario);
        }

        [Permissao(System.Security.Permissions.SecurityAction.Demand, Modulo = 114, Direito = 1)]
        public async Task<string> ObterXmlNfe(string pedidoId)
        {
            return await _appService.ObterXmlNfe(pedidoId);
        }
    }
}
