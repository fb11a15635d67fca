/*
 * Lets a user who is already logged on be removed through ITokenAppService. The user name comes
 * from the caller's identity rather than from a parameter, and the work runs inside a StartNew
 * task.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Services.AuxiliaresModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class AutenticacaoUsuarioJaLogadoModuleService : IAutenticacaoUsuarioJaLogadoModuleService
    {
        private readonly ITokenAppService _tokenAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public AutenticacaoUsuarioJaLogadoModuleService(ITokenAppService tokenAppService, IUsuarioIdentity usuarioIdentity)
        {
            _tokenAppService = tokenAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        [Permissao(SecurityAction.Demand, Modulo = 9999, Direito = 4)]
        public Task RemoverUsuarioAsync()
        {
            return Task.Factory.StartNew(() =>
            {
                // Uses the overload that takes only the user name, whereas ExecutarLogOffAsync in
                // AutenticacaoModuleService also passes the token id.
                _tokenAppService.RemoverToken(_usuarioIdentity.NomeUsuario);
            });
        }
    }
}
