/*
 * Exposes animal data to mobile clients under the "animais" web endpoint. It turns string request
 * values into typed arguments and delegates to the animal and hospitalization application
 * services. WCF creates a fresh instance for each call, so the injected services and the caller
 * identity kept in fields serve a single request. Nothing is computed here; the ApiData envelopes
 * come straight from the services.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.Controllers;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Distributed.Wcf.Main.Controllers
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [WebHttp(Endpoint = "animais")]
    public class AnimalController : IAnimalController
    {
        private readonly IAnimalAppService _animalAppService;
        private readonly IInternacaoAppService _internacaoAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;
        public AnimalController(IAnimalAppService animalAppService, IInternacaoAppService internacaoAppService, IUsuarioIdentity usuarioIdentity)
        {
            _animalAppService = animalAppService;
            _internacaoAppService = internacaoAppService;
            _usuarioIdentity = usuarioIdentity;
        }
        public async Task<ApiData<IEnumerable<AnimalMobileDto>>> ObterAnimais(string pagina, string registros, string lastTs)
        {
            // Convert.ToInt16 turns a null page into 0 and throws FormatException for non-numeric
            // text or OverflowException outside -32768..32767 (e.g. "40000"). Records follows the
            // same rules with the Int32 range.
            return await _animalAppService.ObterMobile(Convert.ToInt16(pagina), Convert.ToInt32(registros), lastTs.ToTimeSpan());
        }
        public Task<ApiData<IEnumerable<InternacaoMobileDto>>> ObterInternacoesPorAnimal(string animalReferencia)
        {
            // The reference is passed on unparsed together with the current user's identity, and
            // the service's task is returned directly without awaiting it here.
            return _internacaoAppService.ObterInternacoesPorAnimalMobile(animalReferencia, _usuarioIdentity);
        }
    }
}
