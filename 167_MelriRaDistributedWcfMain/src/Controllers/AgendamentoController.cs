/*
 * Serves scheduling records over REST at the "agendamentos" endpoint, delegating every call to
 * IAgendamentoMobileAppService. Date parameters arrive as strings and are converted with the
 * TryToDateTime extension before the call. Most methods declare Permissao demands for module 82
 * and pass the injected user identity on to the service. ObterTodos declares no demand and sends
 * no identity.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.Controllers;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Distributed.Wcf.Main.Controllers
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [WebHttp(Endpoint = "agendamentos")]
    public class AgendamentoController : IAgendamentoController
    {
        private readonly IAgendamentoMobileAppService _appService;
        private readonly IUsuarioIdentity _usuarioIdentity;
        public AgendamentoController(IAgendamentoMobileAppService appService, IUsuarioIdentity usuarioIdentity)
        {
            _appService = appService;
            _usuarioIdentity = usuarioIdentity;
        }

        [Permissao(SecurityAction.Demand, Modulo = 82, Direito = 1)]
        public async Task<ApiData<IEnumerable<AgendamentoMobileDto>>> Obter(string dataInicial, string dataFinal)
        {
            // Uses the same service overload as ObterPorPessoa, passing string.Empty in place of
            // the person reference.
            return await _appService.Obter(string.Empty, dataInicial.TryToDateTime(), dataFinal.TryToDateTime(), _usuarioIdentity);
        }

        public async Task<ApiData<IEnumerable<AgendamentoMobileDto>>> ObterTodos(string dataInicial, string dataFinal)
        {
            // This is the same query as Obter, but the service receives no user identity for this
            // call and no Permissao demand is declared.
            return await _appService.Obter(string.Empty, dataInicial.TryToDateTime(), dataFinal.TryToDateTime());
        }

        [Permissao(SecurityAction.Demand, Modulo = 82, Direito = 1)]
        public async Task<ApiData<IEnumerable<AgendamentoMobileDto>>> ObterPorPessoa(string pessoaReferencia, string dataInicial, string dataFinal)
        {
            return await _appService.Obter(pessoaReferencia, dataInicial.TryToDateTime(), dataFinal.TryToDateTime(), _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 82, Direito = 2)]
        [Permissao(SecurityAction.Demand, Modulo = 82, Direito = 3)]
        public async Task<ApiData<AgendamentoMobileDto>> Salvar(AgendamentoMobileDto dto)
        {
            return await _appService.Salvar(dto, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 82, Direito = 1)]
        public async Task<ApiData<IEnumerable<AgendamentoMobileDto>>> ObterPorAnimal(string animalReferencia)
        {
            // Unlike the other queries, this passes no identity and no date range; the animal
            // reference is the only filter.
            return await _appService.ObterPorAnimal(animalReferencia);
        }
    }
}
