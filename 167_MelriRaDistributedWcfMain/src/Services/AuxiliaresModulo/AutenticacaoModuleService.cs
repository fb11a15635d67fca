/*
 * Handles log-on, log-off and profile lookup for the calling user, taking every input from the
 * injected IUsuarioIdentity rather than from parameters. Log-on and log-off wrap synchronous token
 * calls in StartNew tasks, while ObterPerfis awaits a call that is already asynchronous.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Cadastros.Usuarios;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Services.AuxiliaresModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class AutenticacaoModuleService : IAutenticacaoModuleService
    {
        private readonly IUsuarioAppService _usuarioAppService;
        private readonly ITokenAppService _tokenAppService;
        private readonly IHabilitacaoAppService _habilitacaoAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public AutenticacaoModuleService(
            IUsuarioAppService usuarioAppService, 
            ITokenAppService tokenAppService, 
            IHabilitacaoAppService habilitacaoAppService,
            IUsuarioIdentity usuarioIdentity)
        {
            _usuarioAppService = usuarioAppService;
            _tokenAppService = tokenAppService;
            _habilitacaoAppService = habilitacaoAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        [Permissao(SecurityAction.Demand, Modulo = 9999, Direito = 4)]
        public Task<string> ExecutarLogOnAsync()
        {
            return Task.Factory.StartNew(() =>
            {
                // Validation runs first, fed the current online-token count for the company and
                // token. If it throws, the task faults before AdicionarToken runs, so no token is
                // added.
                _habilitacaoAppService.Validar(_usuarioIdentity.IdEmpresa, _tokenAppService.ObterNumeroTokensOnline(_usuarioIdentity.IdEmpresa, _usuarioIdentity.IdToken));
                // The string returned by AdicionarToken becomes the result of the log-on
                // operation.
                return _tokenAppService.AdicionarToken(_usuarioIdentity.IdEmpresa, _usuarioIdentity.NomeUsuario, _usuarioIdentity.Roles, _usuarioIdentity.IdToken);
            });
        }

        [Permissao(SecurityAction.Demand, Modulo = 9999, Direito = 4)]
        public Task ExecutarLogOffAsync()
        {
            return Task.Factory.StartNew(() =>
            {
                // Passes both the user name and the token id of the current request.
                _tokenAppService.RemoverToken(_usuarioIdentity.NomeUsuario, _usuarioIdentity.IdToken);
            });
        }

        public async Task<IEnumerable<PerfilEmpresaDto>> ObterPerfis()
        {
            // Looks up profiles by the identity's Name, not by the NomeUsuario that the token
            // calls use.
            return await _usuarioAppService.ObterPerfis(_usuarioIdentity.Name);
        }
    }
}
