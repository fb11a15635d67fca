/*
 * Exposes billing operations as a WCF service: bank slips (boletos), bank and credit queries, and
 * Shipay charges. Each operation forwards its arguments plus the caller's identity to
 * IDePagarAppService and returns the result unchanged. Instances are created per call and hold
 * only the two injected references. No operation carries its own permission attribute, so the
 * class-level ProtectedAttribute is the only one applied.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Application.Main.Dto.Financeiros.Boleto;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Collections.Generic;
using System;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [ProtectedAttribute]
    public class DePagarModuleService : IDePagarModuleService
    {
        private readonly IDePagarAppService _DePagarAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public DePagarModuleService(IDePagarAppService DePagarAppService, IUsuarioIdentity usuarioIdentity)
        {
            _DePagarAppService = DePagarAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// This is the only synchronous operation here. It returns the application service's
        /// boolean for this caller directly.
        /// </summary>
        public bool ConfiguracaoValida()
        {
            return _DePagarAppService.ConfiguracaoValida(_usuarioIdentity);
        }

        public async Task<Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Boleto.ArquivoBoletoDto> CriarBoleto(IEnumerable<Application.Main.Dto.Financeiros.PagamentosRecebimentos.RecebimentoDto> boletos)
        {
            // The receipts are sent in a single call, and the third argument is always false. This
            // endpoint therefore never reaches the path that the true value would select.
            return await _DePagarAppService.CriarBoleto(boletos,_usuarioIdentity,false);
        }

        public async Task<Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Boleto.BoletoResponse> ObterBoleto(string idBoleto)
        {
            // idBoleto is not checked here, so null or empty values reach the application service
            // as given.
            return await _DePagarAppService.ObterBoleto(idBoleto, _usuarioIdentity);
        }

        /// <summary>
        /// Takes no input, so which boletos are synchronized depends only on the caller's identity.
        /// </summary>
        public async Task<IEnumerable<BoletoDto>> SincronizarBoletos()
        {
            return await _DePagarAppService.SincronizarBoletos(_usuarioIdentity);
        }

        /// <summary>
        /// The returned collection comes from the application service, not from the input sequence.
        /// </summary>
        public async Task<IEnumerable<BoletoDto>> BaixarBoletos(IEnumerable<BoletoDto> boletos)
        {
            return await _DePagarAppService.BaixarBoletos(boletos, _usuarioIdentity);
        }

        public async Task<IEnumerable<Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Banco.ContasDto>> ObterBancos()
        {
            return await _DePagarAppService.ObterBancos(_usuarioIdentity);
        }

        public async Task<Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Conta.BancosHomologadosResponse> ObterBancosHomologados()
        {
            return await _DePagarAppService.ObterBancosHomologados(_usuarioIdentity);
        }

        public async Task<Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Conta.CreditosResponse> ObterCreditosDePagar()
        {
            // Exposed as ObterCreditosDePagar but forwards to ObterCreditos, so search for both
            // names when tracing calls.
            return await _DePagarAppService.ObterCreditos(_usuarioIdentity);
        }

        public async Task<Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Shipay.CarteirasShipayResponse> ObterCarteirasShipay()
        {
            return await _DePagarAppService.ObterCarteirasShipay(_usuarioIdentity);
        }

        public async Task<Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Shipay.CobrancaShipayResponse> CriarCobrancaShipay(Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Shipay.CreateCobrancaShipay cobranca)
        {
            return await _DePagarAppService.CriarCobrancaShipay(cobranca,_usuarioIdentity);
        }
        public async Task<Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Shipay.CobrancaShipayResponse> ConsultarCobrancaShipay(string idCobranca)
        {
            return await _DePagarAppService.ConsultarCobrancaShipay(idCobranca, _usuarioIdentity);
        }

        public async Task<Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Shipay.CobrancaShipayResponse> AguardarCobrancaShipay(string idCobranca, int timeoutSegundos)
        {
            // timeoutSegundos is forwarded unchanged and this endpoint adds no limit of its own.
            // The operation completes only when the application service's task does, so that value
            // governs how long the call can last.
            return await _DePagarAppService.AguardarCobrancaShipay(idCobranca, timeoutSegundos, _usuarioIdentity);
        }

        public async Task<Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Shipay.CobrancaShipayResponse> CancelarCobrancaShipay(string idCobranca)
        {
            // Cancelar and Estornar both identify the charge only by idCobranca, forwarded
            // unchecked together with the identity.
            return await _DePagarAppService.CancelarCobrancaShipay(idCobranca, _usuarioIdentity);
        }

        public async Task<Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Shipay.CobrancaShipayResponse> EstornarCobrancaShipay(string idCobranca)
        {
            return await _DePagarAppService.EstornarCobrancaShipay(idCobranca, _usuarioIdentity);
        }
    }
}
