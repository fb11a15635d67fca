/*
 * Serves fuel-dispensing records over REST at the "posto/abastecimentos" endpoint. WCF creates one
 * controller instance per call and lets calls run concurrently. Each method forwards directly to
 * IPostoCombustivelMobileAppService. Only Obter changes its input first, and only Obter passes the
 * caller's identity along.
 */
using System.Collections.Generic;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.PostoMobile;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.Controllers;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Distributed.Wcf.Main.Controllers
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [WebHttp(Endpoint = "posto/abastecimentos")]
    public class AbastecimentoController : IAbastecimentoController
    {
        private readonly IUsuarioIdentity _usuarioIdentity;
        private readonly IPostoCombustivelMobileAppService _appService;

        public AbastecimentoController(IUsuarioIdentity usuarioIdentity, IPostoCombustivelMobileAppService appService)
        {
            _usuarioIdentity = usuarioIdentity;
            _appService = appService;
        }

        public async Task<ApiData<IEnumerable<AbastecimentoMobileDto>>> Obter(string numeroBico, string codigoFrentista)
        {
            // A value of "-1" means no filter and becomes null before the service call. So ("-1",
            // "-1") queries with both filters null, while a value such as "07" is passed through
            // as is.
            var frentista = codigoFrentista.Equals("-1") ? null : codigoFrentista;
            var bico = numeroBico.Equals("-1") ? null : numeroBico;

            return await _appService.ObterAbastecimentos(bico, frentista, _usuarioIdentity);
        }

        public async Task<ApiData<bool>> Importar(string idAbastecimento)
        {
            return await _appService.Importar(idAbastecimento);

        }

        public async Task<ApiData<bool>> Retornar(string idAbastecimento)
        {
            return await _appService.Retornar(idAbastecimento);
        }
    }
}
