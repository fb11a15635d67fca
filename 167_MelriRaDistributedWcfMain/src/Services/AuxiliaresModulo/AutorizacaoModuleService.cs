/*
 * Forwards authorization requests to IAutorizacaoAppService, either by user name and password or
 * by hash, and returns its AutorizacaoDto. The credentials and the right and module codes come
 * from the caller. The company id is always taken from the caller's own identity, so a request
 * cannot name another company.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.ServiceModel;

namespace MelriRa.Distributed.Wcf.Main.Services.AuxiliaresModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class AutorizacaoModuleService : IAutorizacaoModuleService
    {
        private readonly IUsuarioIdentity _usuarioIdentity;
        private readonly IAutorizacaoAppService _autorizacaoAppService;

        public AutorizacaoModuleService(IUsuarioIdentity usuarioIdentity, IAutorizacaoAppService autorizacaoAppService)
        {
            _usuarioIdentity = usuarioIdentity;
            _autorizacaoAppService = autorizacaoAppService;
        }

        public async System.Threading.Tasks.Task<AutorizacaoDto> AutorizarAsync(string nomeUsuario, string senha, int direitoCodigo, int moduloCodigo)
        {
            // The arguments keep the direito-then-modulo order of this method's parameters;
            // swapping them would check the wrong pair.
            return await _autorizacaoAppService.Autorizar(nomeUsuario, senha, direitoCodigo, moduloCodigo, _usuarioIdentity.IdEmpresa);
        }

        public async System.Threading.Tasks.Task<AutorizacaoDto> AutorizarHashAsync(string hash, int direitoCodigo, int moduloCodigo)
        {
            return await _autorizacaoAppService.AutorizarHash(hash, direitoCodigo, moduloCodigo, _usuarioIdentity.IdEmpresa);
        }
    }
}
