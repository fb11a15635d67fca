/*
 * Forwards inbound-document operations to the injected app service along with the current-user
 * identity and returns the results unchanged. The operations are add, update, effectuate by single
 * id or in batch, status query and XML recreation. The class carries NoProtected instead of the
 * Protected attribute used by the registration services. Every operation demands Modulo 41 with
 * Direito 17, written as bare numbers rather than enum casts.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.EntradasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Services.EntradasModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [NoProtected]
    public class NotaFiscalEletronicaEntradaModuleService : INotaFiscalEletronicaEntradaModuleService
    {
        private readonly INotaFiscalEletronicaEntradaAppService _notaFiscalEletronicaEntradaAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public NotaFiscalEletronicaEntradaModuleService(
            INotaFiscalEletronicaEntradaAppService notaFiscalEletronicaEntradaAppService,
            IUsuarioIdentity usuarioIdentity
            )
        {
            _notaFiscalEletronicaEntradaAppService = notaFiscalEletronicaEntradaAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// Every operation in this class demands the same module and right pair, so a caller
        /// holding this right can reach all of them.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 41, Direito = 17)]
        public async Task<MovimentacaoDto> AdicionarAsync(MovimentacaoDto dto)
        {
            var retorno = await _notaFiscalEletronicaEntradaAppService.AdicionarAsync(dto, _usuarioIdentity);

            return retorno;
        }

        [Permissao(SecurityAction.Demand, Modulo = 41, Direito = 17)]
        public async Task<MovimentacaoDto> EfetivarAsync(string id)
        {
            var retorno = await _notaFiscalEletronicaEntradaAppService.Efetivar(id, _usuarioIdentity);

            return retorno;
        }

        [Permissao(SecurityAction.Demand, Modulo = 41, Direito = 17)]
        public async Task<MovimentacaoDto> AtualizarAsync(MovimentacaoDto dto)
        {
            var retorno = await _notaFiscalEletronicaEntradaAppService.AtualizarAsync(dto, _usuarioIdentity);

            return retorno;
        }

        [Permissao(SecurityAction.Demand, Modulo = 41, Direito = 17)]
        public async Task<IEnumerable<MovimentacaoDto>> EfetivarAsync(IEnumerable<MovimentacaoBaseDto> dto)
        {
            var retorno = await _notaFiscalEletronicaEntradaAppService.Efetivar(dto, _usuarioIdentity);

            return retorno;
        }

        [Permissao(SecurityAction.Demand, Modulo = 41, Direito = 17)]
        public async Task<MovimentacaoDto> ConsultarSituacao(MovimentacaoBaseDto dto)
        {
            var retorno = await _notaFiscalEletronicaEntradaAppService.ConsultarSituacao(dto, _usuarioIdentity);

            return retorno;
        }

        [Permissao(SecurityAction.Demand, Modulo = 41, Direito = 17)]
        public void RecriarXml(MovimentacaoBaseDto dto)
        {
            _notaFiscalEletronicaEntradaAppService.RecriarXml(dto, _usuarioIdentity);
        }
    }
}
