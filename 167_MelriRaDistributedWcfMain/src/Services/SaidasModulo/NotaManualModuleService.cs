/*
 * Exposes manual-note operations as a WCF service, handing each request's arguments plus the
 * injected user identity to the note application service and returning its result unchanged. With
 * per-call instancing each request gets a fresh instance, so no state carries over between calls,
 * and the two fields are set once in the constructor and only read after that. All five operations
 * carry the same Permissao demand, Modulo 42 and Direito 13, so one right governs adding,
 * confirming, updating and both number queries.
 */
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
namespace MelriRa.Distributed.Wcf.Main.Services.SaidasModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [NoProtected]
    public class NotaManualModuleService : INotaManualModuleService
    {
        private readonly INotaManualAppService _notaManualAppService;
        /// <summary>
        /// Identity of the calling user, passed as the last argument to every app-service call in
        /// this class.
        /// </summary>
        private readonly IUsuarioIdentity _usuarioIdentity;

        public NotaManualModuleService(INotaManualAppService notaManualAppService, IUsuarioIdentity usuarioIdentity)
        {
            _notaManualAppService = notaManualAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        [Permissao(SecurityAction.Demand, Modulo = 42, Direito = 13)]
        public async Task<MovimentacaoDto> AdicionarAsync(MovimentacaoDto dto)
        {
            return await _notaManualAppService.AdicionarAsync(dto, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 42, Direito = 13)]
        public async Task<MovimentacaoDto> EfetivarAsync(string id)
        {
            return await _notaManualAppService.Efetivar(id, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 42, Direito = 13)]
        public async Task<MovimentacaoDto> AtualizarAsync(MovimentacaoDto dto)
        {
            return await _notaManualAppService.AtualizarAsync(dto,_usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 42, Direito = 13)]
        public long ProximoNumeroNotaManual()
        {
            return _notaManualAppService.ProximoNumeroNotaManual(_usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 42, Direito = 13)] 
        public bool Existe(int numero)
        {
            return _notaManualAppService.Existe(numero, _usuarioIdentity);
        }
    }
}
