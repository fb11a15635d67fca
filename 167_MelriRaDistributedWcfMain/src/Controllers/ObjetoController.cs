/*
 * Serves the "objetos" web endpoint by passing each request to the injected IObjetoAppService,
 * along with the caller identity wherever the service takes it. The controller keeps no state
 * beyond its two injected references, and WCF builds a new instance for each call. Listing and
 * saving are awaited, while the two plate methods run synchronously on the request thread.
 */
using System;
using System.ServiceModel;
using System.Security.Permissions;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Objetos;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.Controllers;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Distributed.Wcf.Main.Controllers
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [WebHttp(Endpoint = "objetos")]
    public class ObjetoController : IObjetoController
    {
        #region Private ReadOnly Fields

        private readonly IObjetoAppService _appService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        #endregion
        public ObjetoController(IObjetoAppService appService, IUsuarioIdentity usuarioIdentity)
        {
            _appService = appService;
            _usuarioIdentity = usuarioIdentity;
        }
        public async Task<ApiData<System.Collections.Generic.IEnumerable<ObjetoMobileDto>>> ObterObjetos(string pagina, string registros, string lastTs)
        {
            // Paging values arrive as text. A null pagina or registros becomes 0, a non-numeric
            // value throws FormatException, and a pagina outside -32768..32767 throws
            // OverflowException, all before the service is reached.
            return await _appService.ObterMobile(Convert.ToInt16(pagina), Convert.ToInt32(registros), HelperString.ToTimeSpan(lastTs));
        }

        /// <summary>
        /// Two Demand attributes are stacked on Salvar, each naming a different Direito under
        /// Modulo 29.
        /// </summary>
        [PermissaoAttribute(SecurityAction.Demand, Modulo = 29,
            Direito = 2)]
        [PermissaoAttribute(SecurityAction.Demand, Modulo = 29,
            Direito = 3)]
        public async Task<ApiData<ObjetoMobileDto>> Salvar(ObjetoDto dto)
        {
            return await _appService.Salvar(dto, _usuarioIdentity);
        }

        public ApiData<PlacaDto> ObterDadosPlaca(string placa)
        {
            var apiData = _appService.ObterDadosPlaca(placa, _usuarioIdentity);
            return apiData;
        }

        public ApiData<bool> VerificarPlacaCadastrada(string placa, string objetoReferencia)
        {
            var apiData = new ApiData<bool>();
            // Unlike the other methods, this one catches any exception and returns its message in
            // Exception with Data left unassigned, so the caller gets an ApiData instead of a
            // fault.
            try
            {
                apiData.Data = _appService.VerificarPlacaJaCadastrada(placa, objetoReferencia);
            }
            catch (Exception e)
            {
                apiData.Exception = e.Message;
            }

            return apiData;
        }
    }
}
