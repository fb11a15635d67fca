/*
 * Exposes sales-document operations as a WCF service. Each of the four operations passes its
 * argument, together with the injected user identity, to the matching method of
 * IDocumentoAuxiliarVendaAppService and returns that result unchanged. The only state held is the
 * two injected references, and the service imposes no order between calls.
 */
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Distributed.Wcf.Main.Services.SaidasModulo
{
    /// <summary>
    /// PerCall gives each request a new service object, so these readonly fields are never shared
    /// between requests, even though ConcurrencyMode.Multiple allows calls to run in parallel.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [NoProtected]
    public class DocumentoAuxiliarVendaModuleService : IDocumentoAuxiliarVendaModuleService
    {
        private readonly IDocumentoAuxiliarVendaAppService _movimentacaoSaidaAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public DocumentoAuxiliarVendaModuleService(IDocumentoAuxiliarVendaAppService movimentacaoSaidaAppService, IUsuarioIdentity usuarioIdentity)
        {
            _movimentacaoSaidaAppService = movimentacaoSaidaAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// All four operations carry the same Permissao values, Modulo 42 with Acessar, so changing
        /// the access rule on one leaves the others unchanged.
        /// </summary>
        [Permissao(Modulo = 42, Direito = (short)Enums.EDireito.Acessar)]
        public async Task<MovimentacaoDto> AdicionarAsync(MovimentacaoDto dto)
        {
            return await _movimentacaoSaidaAppService.AdicionarAsync(dto, _usuarioIdentity);
        }

        [Permissao(Modulo = 42, Direito = (short)Enums.EDireito.Acessar)]
        public async Task<MovimentacaoDto> EfetivarAsync(string id)
        {
            // This awaits Efetivar, which has no Async suffix, and passes the id string through
            // exactly as received.
            return await _movimentacaoSaidaAppService.Efetivar(id, _usuarioIdentity);
        }

        [Permissao(Modulo = 42, Direito = (short)Enums.EDireito.Acessar)]
        public async Task<MovimentacaoDto> AtualizarAsync(MovimentacaoDto dto)
        {
            return await _movimentacaoSaidaAppService.AtualizarAsync(dto, _usuarioIdentity);
        }

        [Permissao(Modulo = 42, Direito = (short)Enums.EDireito.Acessar)]
        public async Task AdicionarHistoricoSemAlterarSituacaoAsync(HistoricoDto historicoDto)
        {
            await _movimentacaoSaidaAppService.AdicionarHistoricoSemAlterarSituacao(historicoDto, _usuarioIdentity);
        }
    }
}
