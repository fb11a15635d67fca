/*
 * Exposes a WCF operation that returns the people whose birthday falls on a given date, passing
 * each request straight to the daily-routine application service injected through the constructor.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.ServiceModel;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Distributed.Wcf.Main.Services.AuxiliaresModulo
{
    /// <summary>
    /// PerCall builds a new instance for every request, so the injected fields are never shared
    /// between calls. UseSynchronizationContext = false lets operations run on worker threads
    /// instead of being marshaled to a context captured when the host opened.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    [ApplicationErrorHandlerAttribute]
    [NoProtectedAttribute]
    public class GerenciamentoRotinaDiariaModuleService : IGerenciamentoRotinaDiariaModuleService
    {
        private readonly IGerenciamentoRotinaDiariaAppService _gerenciamentoRotinaDiariaAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public GerenciamentoRotinaDiariaModuleService(IGerenciamentoRotinaDiariaAppService gerenciamentoRotinaDiariaAppService, IUsuarioIdentity usuarioIdentity)
        {
            _gerenciamentoRotinaDiariaAppService = gerenciamentoRotinaDiariaAppService;
            _usuarioIdentity = usuarioIdentity;
        }


        /// <summary>
        /// Hands the date and the person-type code to the application service unchanged; no caller
        /// identity or company id goes with them, so this layer does not scope the result to the
        /// caller.
        /// </summary>
        public IEnumerable<AniversarianteDto> ObterAniversariantesDoDia(DateTime data, int tipoPessoa)
        {
            return _gerenciamentoRotinaDiariaAppService.ObterAniversariantesDoDia(data, tipoPessoa);
        }
    }
}
