/*
 * Pages through DepartamentoMobileDto records under "departamentos". The page number, page size
 * and lastTs arrive as strings and are converted here to short, int and TimeSpan. They then go to
 * IDepartamentoAppService.ObterMobile, whose ApiData envelope is returned.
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
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Application.Main.Dto;

namespace MelriRa.Distributed.Wcf.Main.Controllers
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandlerAttribute]
    [WebHttp(Endpoint = "departamentos")]
    public class DepartamentoController : IDepartamentoController
    {
        private readonly IDepartamentoAppService _appService;

        public DepartamentoController(IDepartamentoAppService appService)
        {
            _appService = appService;
        }

        public async Task<ApiData<IEnumerable<DepartamentoMobileDto>>> obter(string pagina, string tamanho, string lastTs)
        {
            // Convert.ToInt16 yields 0 for a null pagina. It throws FormatException for
            // non-numeric text and OverflowException above 32767, e.g. "40000". Either exception
            // ends the call before the service is reached.
            short numeroPagina = Convert.ToInt16(pagina);
            // tamanho follows the same rules within the Int32 range, so "25" becomes 25 and "abc"
            // throws.
            int quantidadeRegistros = Convert.ToInt32(tamanho);
            TimeSpan ts = HelperString.ToTimeSpan(lastTs);

            return await _appService.ObterMobile(numeroPagina, quantidadeRegistros, ts);
        }
    }
}
