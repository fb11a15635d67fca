/*
 * Publishes outgoing electronic invoice (NF-e) operations through a WCF endpoint by delegating
 * each one to INotaFiscalEletronicaSaidaAppService. Every call except ZerarNumeracao passes the
 * caller's IUsuarioIdentity along and carries a PermissaoAttribute. That attribute declares a
 * SecurityAction.Demand on ModuloMovimentacaoVenda with the Exclusao right. Results and exceptions
 * pass through without any transformation.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.ServiceModel;
using System.Security.Permissions;

namespace MelriRa.Distributed.Wcf.Main.Services.SaidasModulo
{
    /// <summary>
    /// Classe de Serviço do Contrato INotaFiscalEletronicaModuleService
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [NoProtected]
    public class NotaFiscalEletronicaSaidaModuleService : INotaFiscalEletronicaSaidaModuleService
    {
        /// <summary>
        /// Single collaborator for every operation. It is set once per call instance, because the
        /// behavior is PerCall.
        /// </summary>
        private readonly INotaFiscalEletronicaSaidaAppService _notaFiscalEletronicaSaidaAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public NotaFiscalEletronicaSaidaModuleService(INotaFiscalEletronicaSaidaAppService notaFiscalEletronicaSaidaAppService, IUsuarioIdentity usuarioIdentity)
        {
            _notaFiscalEletronicaSaidaAppService = notaFiscalEletronicaSaidaAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// Every annotated operation in this class names the same module and the same Direito,
        /// Exclusao, including this add. Changing the enum value here changes which callers are
        /// admitted to adding.
        /// </summary>
        [PermissaoAttribute(SecurityAction.Demand, Modulo = (int)ZenrizoModuleEnum.ModuloMovimentacaoVenda, Direito = (int)ZenrizoDireitoEnum.Exclusao)]
        public async Task<MovimentacaoDto> AdicionarAsync(MovimentacaoDto dto)
        {
            return await _notaFiscalEletronicaSaidaAppService.AdicionarAsync(dto, _usuarioIdentity);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = (int)ZenrizoModuleEnum.ModuloMovimentacaoVenda, Direito = (int)ZenrizoDireitoEnum.Exclusao)]
        public async Task<MovimentacaoDto> EfetivarAsync(string id)
        {
            // Single-id overload of EfetivarAsync. It and the batch overload below both map to the
            // application service's Efetivar.
            return await _notaFiscalEletronicaSaidaAppService.Efetivar(id, _usuarioIdentity);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = (int)ZenrizoModuleEnum.ModuloMovimentacaoVenda, Direito = (int)ZenrizoDireitoEnum.Exclusao)]
        public async Task<IEnumerable<MovimentacaoDto>> EfetivarAsync(IEnumerable<MovimentacaoBaseDto> dto)
        {
            // Batch overload, forwarded as one call. The returned sequence comes straight from the
            // application service.
            return await _notaFiscalEletronicaSaidaAppService.Efetivar(dto, _usuarioIdentity);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = (int)ZenrizoModuleEnum.ModuloMovimentacaoVenda, Direito = (int)ZenrizoDireitoEnum.Exclusao)]
        public async Task<MovimentacaoDto> ConsultarSituacao(MovimentacaoBaseDto dto)
        {
            return await _notaFiscalEletronicaSaidaAppService.ConsultarSituacao(dto, _usuarioIdentity);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = (int)ZenrizoModuleEnum.ModuloMovimentacaoVenda, Direito = (int)ZenrizoDireitoEnum.Exclusao)]
        public async Task<MovimentacaoDto> AtualizarAsync(MovimentacaoDto dto)
        {
            return await _notaFiscalEletronicaSaidaAppService.AtualizarAsync(dto, _usuarioIdentity);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = (int)ZenrizoModuleEnum.ModuloMovimentacaoVenda, Direito = (int)ZenrizoDireitoEnum.Exclusao)]
        public void RecriarXml(MovimentacaoBaseDto dto)
        {
            _notaFiscalEletronicaSaidaAppService.RecriarXml(dto, _usuarioIdentity);
        }

        /// <summary>
        /// Unlike every other operation here, this one has no PermissaoAttribute and passes no user
        /// identity. Only the movement reference reaches the application service.
        /// </summary>
        public MovimentacaoDto ZerarNumeracao(string movimentacaoReferencia)
        {
            return _notaFiscalEletronicaSaidaAppService.ZerarNumeracao(movimentacaoReferencia);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = (int)ZenrizoModuleEnum.ModuloMovimentacaoVenda, Direito = (int)ZenrizoDireitoEnum.Exclusao)]
        public MovimentacaoDto EfetivarNfe(MovimentacaoDto dto)
        {
            // Synchronous counterpart that takes a full DTO rather than an id. It declares the
            // same Exclusao demand as the async operations.
            return _notaFiscalEletronicaSaidaAppService.EfetivarNfe(dto, _usuarioIdentity);
        }
    }
}
