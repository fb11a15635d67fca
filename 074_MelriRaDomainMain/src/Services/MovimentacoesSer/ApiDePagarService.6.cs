/*
 * Wraps the shared _apiDePagar client with four Shipay charge operations: create and cancel go
 * through PostTransacaoV2Async, while query and wait go through WaitTransacaoV2Async with a
 * fluently built request. Each method makes one awaited call; on any exception it logs a labelled
 * error and rethrows a plain Exception whose message comes from ObterRetornoException.
 */
using System;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Shipay;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{

    public partial class ApiDePagarService : IDisposable
    {
        public async Task<CobrancaShipayResponse> CreateCobrancaShipay(CreateCobrancaShipay cobranca)
        {
            try
            {
                // The charge's order_ref goes alongside the payload, and each call generates a new
                // GUID string, so a retry never reuses one.
                return await _apiDePagar.PostTransacaoV2Async<CobrancaShipayResponse>(
                    cobranca, cobranca.order_ref, Guid.NewGuid().ToString());
            }
            catch (Exception ex)
            {
                LoggerFactory.CreateLog().LogError("Criar cobrança Shipay", ex);
                // The caught exception is not attached as inner exception, so callers see only the
                // translated message, not the original type.
                throw new Exception(ObterRetornoException(ex));
            }
        }

        public async Task<CobrancaShipayResponse> GetCobrancaShipay(string idCobranca)
        {
            try
            {
                // Fully qualified because, inside a method of the same name, the short name
                // GetCobrancaShipay would resolve to this method instead of the type.
                var wait = MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Shipay.GetCobrancaShipay.Criar().ComIdCobranca(idCobranca);
                return await _apiDePagar.WaitTransacaoV2Async<CobrancaShipayResponse>(wait, Guid.NewGuid().ToString());
            }
            catch (Exception ex)
            {
                LoggerFactory.CreateLog().LogError("Consultar cobrança Shipay", ex);
                throw new Exception(ObterRetornoException(ex));
            }
        }

        public async Task<CobrancaShipayResponse> WaitCobrancaShipay(string idCobranca, int timeoutSegundos = 0)
        {
            try
            {
                // timeoutSegundos is forwarded unchanged, including its default of 0.
                var wait = MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Shipay.WaitCobrancaShipay.Criar().ComIdCobranca(idCobranca).ComTimeout(timeoutSegundos);
                return await _apiDePagar.WaitTransacaoV2Async<CobrancaShipayResponse>(wait, Guid.NewGuid().ToString());
            }
            catch (Exception ex)
            {
                LoggerFactory.CreateLog().LogError("Aguardar cobrança Shipay", ex);
                throw new Exception(ObterRetornoException(ex));
            }
        }

        public async Task<CobrancaShipayResponse> CancelCobrancaShipay(string idCobranca)
        {
            try
            {
                var cancel = MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Shipay.CancelCobrancaShipay.Criar().ComIdCobranca(idCobranca);
                // Unlike creation, both identifier arguments here are fresh GUIDs rather than a
                // value taken from the request.
                return await _apiDePagar.PostTransacaoV2Async<CobrancaShipayResponse>(cancel, Guid.NewGuid().ToString(), Guid.NewGuid().ToString());
            }
            catch (Exception ex)
            {
                LoggerFactory.CreateLog().LogError("Cancelar cobrança Shipay", ex);
                throw new Exception(ObterRetornoException(ex));
            }
        }
    }
}
