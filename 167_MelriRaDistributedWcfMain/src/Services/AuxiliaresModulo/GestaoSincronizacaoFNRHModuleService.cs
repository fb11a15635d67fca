/*
 * Offers WCF access to FNRH synchronization objects. A search by inclusion date returns
 * ObjetoZenrizoFNRHDto items. SetarSincronizarConsultarNovamente takes those same DTOs back. Both
 * calls go straight to the injected application service. Only the search adds the caller's
 * identity. Both methods declare Modulo 161 and Direito 1. PerCall instancing keeps the injected
 * fields private to each request.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Main.AppServices.AuxiliaresModulo;
using MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoFNRH;
using MelriRa.Application.Main.Factory.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Core.Lifetimes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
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
    public class GestaoSincronizacaoFNRHModuleService : IGestaoSincronizacaoFNRHModuleService
    {
        private readonly IUsuarioIdentity _usuarioIdentity;
        private readonly IGestaoSincronizacaoFNRHAppService _gestaoSincronizacaoFNRHAppService;

        public GestaoSincronizacaoFNRHModuleService(
            IUsuarioIdentity usuarioIdentity,
            IGestaoSincronizacaoFNRHAppService gestaoSincronizacaoFNRHAppService
            )
        {
            _usuarioIdentity = usuarioIdentity;
            _gestaoSincronizacaoFNRHAppService = gestaoSincronizacaoFNRHAppService;
        }

        /// <summary>
        /// The date range and the user's identity pass through unchanged. The awaited list is
        /// returned as the application service builds it.
        /// </summary>
        [Permissao(Action = SecurityAction.Demand, Modulo = 161, Direito = 1)]
        public async Task<IEnumerable<ObjetoZenrizoFNRHDto>> PesquisarPorDataInclusao(DateTime dataInicial, DateTime dataFinal)
        {
            return await _gestaoSincronizacaoFNRHAppService.PesquisarPorDataInclusao(dataInicial, dataFinal, _usuarioIdentity);
        }

        /// <summary>
        /// Although the parameter is named ids, it receives full ObjetoZenrizoFNRHDto objects, not
        /// the strings the domain counterpart takes. The collection goes on without the caller's
        /// identity, and nothing is returned.
        /// </summary>
        [Permissao(Action = SecurityAction.Demand, Modulo = 161, Direito = 1)]
        public void SetarSincronizarConsultarNovamente(IEnumerable<ObjetoZenrizoFNRHDto> ids)
        {
            _gestaoSincronizacaoFNRHAppService.SetarSincronizarConsultarNovamente(ids);
        }
    }
}
