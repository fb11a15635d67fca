/*
 * Returns a page of price tables over a WCF endpoint, converting the query strings to typed values
 * and delegating to ITabelaPrecoMobileAppService.Obter.
 */
using MelriRa.Application.Core.Contracts.MobileDevices;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    [ApplicationErrorHandler]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [WebHttp]
    public class TabelaPrecoApiService : ITabelaPrecoApiService
    {
        private readonly ITabelaPrecoMobileAppService _appService;

        public TabelaPrecoApiService(
            ITabelaPrecoMobileAppService appService)
        {
            _appService = appService;
        }

        public async Task<ApiData<IEnumerable<TabelaPrecoMobileDto>>> obter(string pagina, string tamanho, string lastTs)
        {
            // A null pagina or tamanho becomes 0; non-numeric text throws FormatException, and
            // pagina outside the Int16 range, such as "40000", throws OverflowException before
            // Obter is reached. lastTs goes through the ToTimeSpan helper.
            var data = await _appService.Obter(Convert.ToInt16(pagina), Convert.ToInt32(tamanho), lastTs.ToTimeSpan());

            return data;
        }
    }
}
