/*
 * Serves the search for active NBS entries over WCF, with one new instance per request under
 * PerCall. The single operation forwards the caller's search text and paging values to the
 * INCMNBSAppService, adds the injected IUsuarioIdentity as the first argument, and returns the
 * page that the app service builds.
 */
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    [ServiceBehavior(
        InstanceContextMode = InstanceContextMode.PerCall, 
        ConcurrencyMode = ConcurrencyMode.Multiple
    )]
    [ApplicationErrorHandler]
    [Protected]
    public class NBSModuleService :
        INBSModuleService
    {
        private readonly INCMNBSAppService _ncmnbsAppService;
        /// <summary>
        /// Injected with the service and handed to the search call, so the app service receives the
        /// identity alongside the search text.
        /// </summary>
        private readonly IUsuarioIdentity _usuarioIdentity;    

        public NBSModuleService(INCMNBSAppService ncmnbsAppService, IUsuarioIdentity usuarioIdentity)
        {
            _ncmnbsAppService = ncmnbsAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        [Permissao(SecurityAction.Demand, Modulo = 7, Direito = 1)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
        {
            return await _ncmnbsAppService.PesquisarNbsAtivos(_usuarioIdentity,informacao, pagina, tamanho);
        }
    }
}
