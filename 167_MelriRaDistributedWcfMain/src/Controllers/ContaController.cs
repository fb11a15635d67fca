/*
 * Exposes account queries under "contas": the full list, accounts for an empresa reference,
 * movements between dataInicial and dataFinal, and cash flow. Every operation passes its string
 * arguments untouched to IContaMobileAppService and returns the ApiData envelope the service
 * produces. Unlike several sibling controllers it injects no user identity, so none is passed to
 * the service. Dates and references arrive as strings, and any parsing or validation of them
 * happens inside the service.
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
using MelriRa.Application.Main.Dto.Cadastros.Mobile;

namespace MelriRa.Distributed.Wcf.Main.Controllers
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandlerAttribute]
    [WebHttp(Endpoint = "contas")]
    public class ContaController : IContaController
    {
        private readonly IContaMobileAppService _contaAppService;

        public ContaController(IContaMobileAppService contaAppService)
        {
            _contaAppService = contaAppService;
        }

        /// <summary>
        /// Takes no arguments, so the list returned does not vary with any request input handled
        /// here.
        /// </summary>
        public async Task<ApiData<IEnumerable<ContaMobileDto>>> Obter()
        {
            return await _contaAppService.Obter();
        }

        public async Task<ApiData<IEnumerable<ContaMobileDto>>> ObterContas(String empresaReferencia)
        {
            return await _contaAppService.ObterContas(empresaReferencia);
        }

        /// <summary>
        /// dataInicial and dataFinal are neither parsed nor ordered here, so a reversed or
        /// malformed range reaches the service exactly as given.
        /// </summary>
        public async Task<ApiData<IEnumerable<ContaMovimentacaoMobileDto>>> ObterMovimentosConta(String dataInicial, String dataFinal, String empresaReferencia)
        {
            return await _contaAppService.ObterMovimentosConta(dataInicial, dataFinal, empresaReferencia);
        }

        /// <summary>
        /// The only synchronous operation in this controller. It returns ApiData directly, so the
        /// request thread waits until ObterFluxoCaixa finishes.
        /// </summary>
        public ApiData<IEnumerable<FluxoCaixaMobileDto>> ObterFluxoCaixa(String dataInicial, String dataFinal, String contaReferencia, String empresaReferencia)
        {
            return _contaAppService.ObterFluxoCaixa(dataInicial, dataFinal, contaReferencia, empresaReferencia);
        }
    }
}
