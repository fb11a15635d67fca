/*
 * Exposes the email-template module over WCF. Each operation declares a permission demand on the
 * EmailModelos module, forwards its arguments unchanged to the injected application service, and
 * awaits and returns that service's result. A new instance is created for every call, so the
 * single field holds no state between requests. Unlike the sibling services here, none of these
 * calls passes a user identity.
 */
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.EmailsModelo;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Modules;
using Modules = MelriRa.Infrastructure.Crosscutting.Enum.Module;
using Direitos = MelriRa.Infrastructure.Crosscutting.Enum.Direitos;

namespace MelriRa.Distributed.Wcf.Main.Services.AuxiliaresModulo
{
    /// <summary>
    /// PerCall gives each request its own instance, and Multiple lets WCF run calls concurrently.
    /// No instance is ever shared between requests.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class EmailModeloModuleService : IEmailModeloModuleService
    {
        /// <summary>
        /// This is the only collaborator, and every operation delegates to it.
        /// </summary>
        private readonly IEmailModeloAppService _emailModeloAppService;

        public EmailModeloModuleService(IEmailModeloAppService emailModeloAppService)
        {
            _emailModeloAppService = emailModeloAppService;
        }

        [PermissaoAttribute(System.Security.Permissions.SecurityAction.Demand, Modulo = (int)Modules.EmailModelos, Direito = (int)Direitos.Atualizar)]
        public async Task<EmailModeloDto> AtualizarAsync(EmailModeloDto dto)
        {
            return await _emailModeloAppService.Atualizar(dto);
        }

        /// <summary>
        /// The search and lookup operations all share the Pesquisar right. The pagina and tamanho
        /// values are forwarded as given, with no range check here.
        /// </summary>
        [PermissaoAttribute(System.Security.Permissions.SecurityAction.Demand, Modulo = (int)Modules.EmailModelos, Direito = (int)Direitos.Pesquisar)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
        {
            return await _emailModeloAppService.PesquisarAtivos(informacao, pagina, tamanho);
        }

        [PermissaoAttribute(System.Security.Permissions.SecurityAction.Demand, Modulo = (int)Modules.EmailModelos, Direito = (int)Direitos.Adicionar)]
        public async Task<EmailModeloDto> AdicionarAsync(EmailModeloDto dto)
        {
            return await _emailModeloAppService.Adicionar(dto);
        }

        /// <summary>
        /// It is named without the Async suffix but is asynchronous like the others, and it also
        /// demands only Pesquisar.
        /// </summary>
        [PermissaoAttribute(System.Security.Permissions.SecurityAction.Demand, Modulo = (int)Modules.EmailModelos, Direito = (int)Direitos.Pesquisar)]
        public async Task<EmailModeloDto> ObterPorReferencia(string referencia)
        {
            return await _emailModeloAppService.ObterPorReferencia(referencia);
        }

        [PermissaoAttribute(System.Security.Permissions.SecurityAction.Demand, Modulo = (int)Modules.EmailModelos, Direito = (int)Direitos.Pesquisar)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
        {
            return await _emailModeloAppService.PesquisarInativos(informacao, pagina, tamanho);
        }
    }
}
