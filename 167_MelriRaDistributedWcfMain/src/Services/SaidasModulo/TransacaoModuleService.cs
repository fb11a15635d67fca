/*
 * Exposes transaction operations as a per-call WCF service that forwards each request to the
 * transaction application service. None of its methods carries a Permissao demand, so only the
 * class-level Protected and error-handler attributes apply. Adding and cancelling pass the
 * caller's identity, while the status query passes only the reference.
 */
#region Imports

using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

#endregion

namespace MelriRa.Distributed.Wcf.Main.Services.SaidasModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall,
                   ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class TransacaoModuleService : ITransacaoModuleService
    {
        #region Atributos Privados

        private readonly ITransacaoAppService _transacaoAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        #endregion

        #region Construtores

        /// <summary>
        /// The identity is injected with the instance, and with per-call instances each request
        /// gets its own.
        /// </summary>
        public TransacaoModuleService(ITransacaoAppService transacaoAppService,
                                      IUsuarioIdentity usuarioIdentity)
        {
            _transacaoAppService = transacaoAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        #endregion

        #region Metodos Publicos

        public async Task<TransacaoDto> AdicionarAsync(TransacaoDto dto)
        {
            return await _transacaoAppService.Adicionar(dto: dto, usuario: _usuarioIdentity);
        }

        public async Task<TransacaoDto> CancelarAsync(string transacaoReferencia)
        {
            return await _transacaoAppService.Cancelar(transacaoReferencia: transacaoReferencia, usuario: _usuarioIdentity);
        }

        /// <summary>
        /// No identity is sent here, so the status lookup rests only on the transaction reference
        /// given.
        /// </summary>
        public async Task<TransacaoDto> ConsultarSituacao(string transacaoReferencia)
        {
            return await _transacaoAppService.ConsultarSituacao(transacaoReferencia: transacaoReferencia);
        }

        #endregion
    }
}
