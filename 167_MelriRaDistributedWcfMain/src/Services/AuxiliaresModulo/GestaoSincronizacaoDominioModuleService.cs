/*
 * Offers WCF access to domain synchronization objects in two steps. A search over an inclusion
 * date range returns ObjetoZenrizoDominioDto items. SetarSincronizarConsultarNovamente then acts
 * on a set of string ids. Only the search forwards the caller's identity; the second call passes
 * the ids alone. Both methods declare Modulo 161 and Direito 1, the same pair the FNRH
 * synchronization service uses.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Main.AppServices.AuxiliaresModulo;
using MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoDominio;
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
    public class GestaoSincronizacaoDominioModuleService : IGestaoSincronizacaoDominioModuleService
    {

        private readonly IUsuarioIdentity _usuarioIdentity;
        private readonly IGestaoSincronizacaoDominioAppService _gestaoSincronizacaoDominioAppService;

        public GestaoSincronizacaoDominioModuleService(
            IUsuarioIdentity usuarioIdentity,
            IGestaoSincronizacaoDominioAppService gestaoSincronizacaoDominioAppService
            )
        {
            _usuarioIdentity = usuarioIdentity;
            _gestaoSincronizacaoDominioAppService = gestaoSincronizacaoDominioAppService;
        }

        /// <summary>
        /// The dates reach the application service unchanged, together with the current user's
        /// identity. Its result is awaited and returned without filtering.
        /// </summary>
        [Permissao(Action = SecurityAction.Demand, Modulo = 161, Direito = 1)]
        public async Task<IEnumerable<ObjetoZenrizoDominioDto>> PesquisarPorDataInclusao(DateTime dataInicial, DateTime dataFinal)
        {
            return await _gestaoSincronizacaoDominioAppService.PesquisarPorDataInclusao(dataInicial, dataFinal, _usuarioIdentity);
        }

        /// <summary>
        /// Synchronous: it returns once the application service call returns, giving the client no
        /// task to await. The ids are plain strings, and no user identity goes with them.
        /// </summary>
        [Permissao(Action = SecurityAction.Demand, Modulo = 161, Direito = 1)]
        public void SetarSincronizarConsultarNovamente(IEnumerable<string> ids)
        {
            _gestaoSincronizacaoDominioAppService.SetarSincronizarConsultarNovamente(ids);
        }
    }
}
