/*
 * Serves CFOP report data over WCF: items moved per CFOP over a date range, totals per CFOP for a
 * movement type, and the CFOP register list. Each operation wraps a synchronous
 * ICfopRelatorioAppService call in Task.Factory.StartNew. The call therefore runs when the task is
 * scheduled, and any exception it throws is stored in the returned task instead of escaping this
 * method.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Interfaces.Initialization;

namespace MelriRa.Distributed.Wcf.Main.Services.AuxiliaresModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ProtectedAttribute]
    [ApplicationErrorHandler]
    public class CfopRelatorioModuleService : ICfopRelatorioModuleService
    {
        private readonly ICfopRelatorioAppService _operacaoFiscalRelatorioAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public CfopRelatorioModuleService(ICfopRelatorioAppService operacaoFiscalRelatorioAppService, IUsuarioIdentity usuarioIdentity)
        {
            _operacaoFiscalRelatorioAppService = operacaoFiscalRelatorioAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// Only this operation carries a PermissaoAttribute demand; the other two carry none.
        /// </summary>
        [PermissaoAttribute(SecurityAction.Demand, Modulo = 21, Direito = 36)]
        public Task<IEnumerable<ItemMovimentadoPorCfopDto>> ObterItensMovimentadosPorCfop(DateTime dataInicial, DateTime dataFinal, bool consolidado, string operacaoFiscalReferencia)
        {
            // The lambda reads _usuarioIdentity when the task runs, and the identity goes third
            // here, between the date range and the consolidado flag.
            return Task.Factory.StartNew(() =>
                _operacaoFiscalRelatorioAppService.ObterItensMovimentadosPorCfop(dataInicial, dataFinal, _usuarioIdentity, consolidado, operacaoFiscalReferencia));
        }

        /// <summary>
        /// Here the identity is passed last, after tipoMovimento and the dates, so argument order
        /// differs from the method above.
        /// </summary>
        public Task<IEnumerable<TotalizacaoPorCfopDto>> ObterTotalizacaoPorCfop(CodigoDescricaoDto tipoMovimento, DateTime dataInicial, DateTime dataFinal)
        {
            return Task.Factory.StartNew(() =>
                _operacaoFiscalRelatorioAppService.ObterTotalizacaoPorCfop(tipoMovimento, dataInicial, dataFinal, _usuarioIdentity));
        }

        /// <summary>
        /// Takes no identity and no date range, so this call does not narrow the list by caller.
        /// </summary>
        public Task<IEnumerable<OperacaoFiscalDto>> ObterListaCadastroCfop()
        {
            return Task.Factory.StartNew(() => _operacaoFiscalRelatorioAppService.ObterListaCadastroCfop());
        }
    }
}
