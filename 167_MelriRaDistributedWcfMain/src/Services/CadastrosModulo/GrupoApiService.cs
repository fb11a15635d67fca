/*
 * Exposes one paged query of sub-group records over HTTP. It parses the page and size from text
 * and passes them, with a zero TimeSpan, to the injected mobile app service. The app service's API
 * envelope is returned unchanged.
 */
using MelriRa.Application.Core.Contracts.MobileDevices;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [WebHttp]
    public class GrupoApiService : IGrupoApiService
    {
        private readonly IGrupoMobileAppService _appService;

        public GrupoApiService(IGrupoMobileAppService appService)
        {
            _appService = appService;
        }

        /// <summary>
        /// Convert.ToInt16 turns a null pagina into 0, but it throws on non-numeric text or on
        /// values above 32767. For example, pagina "40000" fails here, before the app service is
        /// called.
        /// </summary>
        public async Task<Application.Main.Dto.ApiData<IEnumerable<SubGrupoMobileDto>>> obter(string pagina, string tamanho) => await _appService.Obter(Convert.ToInt16(pagina), Convert.ToInt32(tamanho), default(TimeSpan));

    }
}
