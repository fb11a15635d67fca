/*
 * Exposes WCF operations that track which records are marked as synchronized with Scanntech.
 * Callers can list records by inclusion date or by a set of references, flag chosen records as not
 * synchronized, or flag records as synchronized. Every operation passes its arguments and the
 * injected caller identity to the synchronization application service. Every operation also
 * declares the Pesquisar right on the GestaoSincronizacaoScanntech module, including the two that
 * change state.
 */
using System.Collections.Generic;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoScanntech;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Distributed.Wcf.Main.Services.AuxiliaresModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandlerAttribute]
    [ProtectedAttribute]
    public class GestaoSincronizacaoScanntechModuleService : IGestaoSincronizacaoScanntechModuleService
    {
        /// <summary>
        /// Caller identity from the constructor. It is passed as the last argument of every
        /// application-service call here.
        /// </summary>
        private readonly IUsuarioIdentity _usuarioIdentity;
        private readonly IGestaoSincronizacaoScanntechAppService _gestaoSincronizacaoScanntechAppService;

        public GestaoSincronizacaoScanntechModuleService(IUsuarioIdentity usuarioIdentity, IGestaoSincronizacaoScanntechAppService gestaoSincronizacaoScanntechAppService)
        {
            _usuarioIdentity = usuarioIdentity;
            _gestaoSincronizacaoScanntechAppService = gestaoSincronizacaoScanntechAppService;
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = (int)Modulos.GestaoSincronizacaoScanntech, Direito = (int)Acoes.Pesquisar)]
        public async Task<IEnumerable<ObjetoSincronizacaoScanntechDto>> PesquisarPorDataInclusao(System.DateTime dataInicial, System.DateTime dataFinal)
        {
            // The date pair is forwarded unchanged; the application service decides how it bounds
            // the inclusion-date filter.
            return await _gestaoSincronizacaoScanntechAppService.PesquisarPorDataInclusao(dataInicial, dataFinal, _usuarioIdentity);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = (int)Modulos.GestaoSincronizacaoScanntech, Direito = (int)Acoes.Pesquisar)]
        public void SetarNaoSincronizado(IEnumerable<ObjetoSincronizacaoScanntechDto> objetos)
        {
            // Takes the DTOs themselves, the same type that both search operations return, so
            // search results can be sent back here unchanged. The sequence is not checked for null
            // or empty in this layer.
            _gestaoSincronizacaoScanntechAppService.SetarNaoSincronizado(objetos, _usuarioIdentity);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = (int)Modulos.GestaoSincronizacaoScanntech, Direito = (int)Acoes.Pesquisar)]
        public void SetarSincronizado()
        {
            // Takes no selection from the client. The application service decides which records
            // become synchronized, with only the caller identity as input.
            _gestaoSincronizacaoScanntechAppService.SetarSincronizado(_usuarioIdentity);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = (int)Modulos.GestaoSincronizacaoScanntech, Direito = (int)Acoes.Pesquisar)]
        public async Task<IEnumerable<ObjetoSincronizacaoScanntechDto>> PesquisarPorReferencias(IEnumerable<string> referencias)
        {
            // The reference list is forwarded as is. Null, empty or duplicate entries are not
            // filtered here.
            return await _gestaoSincronizacaoScanntechAppService.PesquisarPorReferencias(referencias, _usuarioIdentity);
        }
    }
}
