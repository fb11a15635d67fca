/*
 * Pages through SubGrupoMobileDto records under "grupos". Obter converts pagina to short,
 * registros to int and lastTs through HelperString.ToTimeSpan, all inline in the service call. It
 * then returns the ApiData envelope from IGrupoMobileAppService.Obter unchanged.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.ServiceModel;
using System.Collections;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Core.Filters;
using MelriRa.Application.Core.Contracts.MobileDevices;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Linq.Expressions;
using MelriRa.Domain.Main.Repositories.Mobile;
using MelriRa.Domain.Main.Entities.Mobiles;
using MelriRa.Infrastructure.Crosscutting.Enums.Mobiles;
using MelriRa.Domain.Main.Repositories;
using MelriRa.Domain.Main.Entities;
using MelriRa.Domain.Main.Entities.ContasModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.Controllers;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;

namespace MelriRa.Distributed.Wcf.Main.Controllers
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandlerAttribute]
    [WebHttp(Endpoint = "grupos")]
    public class GrupoController : IGrupoController
    {
        private readonly IGrupoMobileAppService _appService;

        public GrupoController(IGrupoMobileAppService appService)
        {
            _appService = appService;
        }

        public async Task<ApiData<IEnumerable<SubGrupoMobileDto>>> Obter(string pagina, string registros, string lastTs)
        {
            // Arguments are evaluated left to right, so a bad pagina (e.g. "x" or "70000") throws
            // before registros or lastTs are converted. A null pagina or registros becomes 0
            // rather than failing.
            return await _appService.Obter(Convert.ToInt16(pagina), Convert.ToInt32(registros), HelperString.ToTimeSpan(lastTs));
        }
    }
}
