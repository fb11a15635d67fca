/*
 * Wraps calls to a payment API through the shared `_client`, one method per operation. Each method
 * builds a request object, usually through a static `Criar` factory, and sends it with GET, POST
 * or `WaitTransacaoV2Async`, then returns the typed response. Any failure is logged under a short
 * label and rethrown. Boleto sync pairs a fetch of updated boletos with a separate POST confirming
 * transactions.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Boleto;
using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar;
using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Banco;
using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Conta;
using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes;
using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Shipay;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    public partial class ApiDePagarService : IDisposable
    {
        public async Task<List<BoletoResponse>> SincronizarBoletoAsync()
        {
            try
            {
                IApiDePagar boleto = GetBoletosUpdatedList.Criar();

                var result = await _client.GetAsync<List<BoletoResponse>>(boleto);
                
                return result;
            }
            catch(Exception ex)
            {
                LoggerFactory.CreateLog().LogError("Sincronizar Boleto", ex);
                // A bare throw keeps the original exception and its stack trace, so callers still
                // see the real failure after it is logged.
                throw;
            }
        }

        public async Task ConfirmarSincronizacaoBoletoAsync(IEnumerable<Transacoes> transacoes)
        {
            try
            {
                IApiDePagar boleto = ConfirmarSincronizacaoBoleto.Criar().ComTransacoes(transacoes);

                // The response is read as object and discarded, so a failure only shows up as an
                // exception.
                await _client.PostAsync<object>(boleto);
            }
            catch (Exception ex)
            {
                LoggerFactory.CreateLog().LogError("Sincronizar Boleto", ex);
                throw;
            }
        }

        public async Task<CreditosResponse> ObterCreditosAsync()
        {
            try
            {
                IApiDePagar obterBancos = ObterCreditos.Criar();

                var result = await _client.GetAsync<CreditosResponse>(obterBancos);

                return result;
            }
            catch (Exception ex)
            {
                LoggerFactory.CreateLog().LogError("Obter bancos homologados", ex);
                throw;
            }
        }

        public async Task<CarteirasShipayResponse> ObterCarteirasShipayAsync()
        {
            try
            {
                // A new GUID string is made on each call, so every request carries its own
                // identifier.
                var resp = await _client.WaitTransacaoV2Async<CarteirasShipayResponse>(GetCarteirasShipay.Criar(), Guid.NewGuid().ToString());
                return resp;
            }
            catch (Exception ex)
            {
                LoggerFactory.CreateLog().LogError("Obter carteiras Shipay", ex);
                // The Shipay methods wrap the failure in a plain Exception holding only the
                // summarized message, so callers lose the original exception type and stack trace.
                throw new Exception(ex.Resumir());
            }
        }
        
        public async Task<CobrancaShipayResponse> GerarBoletoShipayAsync(CreateCobrancaShipay cobranca)
        {
            try
            {
                // The caller's cobranca object is sent as the request itself, with its own fresh
                // GUID.
                var resp = await _client.WaitTransacaoV2Async<CobrancaShipayResponse>(cobranca, Guid.NewGuid().ToString());
                return resp;
            } 
            catch (Exception ex)
            {
                LoggerFactory.CreateLog().LogError("Gerar cobrança Shipay", ex);
                throw new Exception(ex.Resumir());
            }
        }
    }
}
