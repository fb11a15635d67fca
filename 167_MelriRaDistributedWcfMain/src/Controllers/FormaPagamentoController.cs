/*
 * Lists FormaPagamentoDto records under "formas-pagamento" by awaiting
 * IFormaPagamentoAppService.ObterMobile and returning its ApiData envelope. The operation takes no
 * input and no user identity, so every caller reaches the same service call with the same
 * arguments. PerCall instancing gives each request a fresh controller.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.ServiceModel;
using System.Collections;
using MelriRa.Application.Core.Contracts.FinanceirosModulo;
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
using MelriRa.Application.Core.Contracts.FormaPagamento;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Financeiros.Formas;

namespace MelriRa.Distributed.Wcf.Main.Controllers
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandlerAttribute]
    [WebHttp(Endpoint = "formas-pagamento")]
    public class FormaPagamentoController : IFormaPagamentoController
    {
        private readonly IFormaPagamentoAppService _formaPagamentoAppService;

        public FormaPagamentoController(IFormaPagamentoAppService formaPagamentoAppService)
        {
            _formaPagamentoAppService = formaPagamentoAppService;
        }

        /// <summary>
        /// The element type is FormaPagamentoDto, not a Mobile-suffixed DTO as in the sibling
        /// controllers. A change to that DTO therefore changes this endpoint's contract as well.
        /// </summary>
        public async Task<ApiData<IEnumerable<FormaPagamentoDto>>> Obter()
        {
            return await _formaPagamentoAppService.ObterMobile();
        }
    }
}
