/*
 * Serves price tables page by page as a WCF service, converting the string paging arguments to
 * numbers before asking ITabelaPrecoMobileAppService.
 */
using MelriRa.Application.Core.Contracts.MobileDevices;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.Controllers;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Controllers
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [WebHttpAttribute(Endpoint = "tabelas-preco")]
    public class TabelaPrecoController : ITabelasPrecoController
    {
        private readonly ITabelaPrecoMobileAppService _appService;

        public TabelaPrecoController(ITabelaPrecoMobileAppService appService)
        {
            _appService = appService;
        }

        public async Task<ApiData<IEnumerable<TabelaPrecoMobileDto>>> Obter(string pagina, string registros, string lastTs)
        {
            // Convert.ToInt16 limits pagina to -32768..32767. It throws FormatException on text
            // such as "abc" and OverflowException on "40000". A null pagina or registros becomes
            // 0, and lastTs is turned into a TimeSpan by HelperString.ToTimeSpan.
            return await _appService.Obter(Convert.ToInt16(pagina), Convert.ToInt32(registros), HelperString.ToTimeSpan(lastTs));
        }
    }
}
