/*
 * Sends boleto requests to the payment API through the shared _apiDePagar client: one method
 * issues a new boleto from a receipt record and another changes an existing boleto's due date.
 * Both pass the caller's idempotency key through, log any failure and rethrow it, so the caller
 * still sees every error.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros;
using MelriRa.Application.Main.Dto.Fiscais.NotasFiscais;
using MelriRa.Application.Main.Interface;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Commons;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Dto;
using MelriRa.Infrastructure.Crosscutting.Reports.Commons;
using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar;
using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Boleto;
using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Contas;
using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Empresas;
using System;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using System.Dynamic;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Financeiros.Boleto;
using MelriRa.Application.Main.Dto.Financeiros.Contabeis;
using MelriRa.Application.Main.Dto.Financeiros.Contabeis.StateObject;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Financeiros.Parcelamentos;
using MelriRa.Application.Main.Dto.NFCes;
using MelriRa.Application.Main.Dto.StateObjects;
using MelriRa.Application.Main.Dto.Vendas;
using MelriRa.Infrastructure.Crosscutting.Reports.Commons.StateObject.Fincanceiro;
using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Commons;
using MelriRa.Infrastructure.Crosscutting.Util.NRE;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    public partial class ApiDePagarService : IDisposable
    {
        public async Task<BoletoResponse> EmitirBoleto(RecebimentoDto boleto, string cnpj, string idempotencyKey)
        {
            try
            {
                CreateBoleto createBoleto = GetCreateBoleto(boleto, cnpj);

                // A fresh request id is made on every call, so two attempts that share one
                // idempotency key still carry different request ids.
                var requestId = Guid.NewGuid().ToString();

                return await _apiDePagar.PostTransacaoV2Async<BoletoResponse>(createBoleto, idempotencyKey, requestId);
            }
            catch (Exception ex)
            {
            var log = LoggerFactory.CreateLog();
                log.LogError("Criar Boleto", ex);
                // Only a failure that CreditoInsuficiente recognises is swapped for a new
                // exception with a readable message. That drops the original type and stack, which
                // survive only in the log written above. Every other failure is rethrown unchanged
                // by the bare throw.
                if (CreditoInsuficiente(ex))
                {
                    throw new Exception("Créditos insuficientes para emissão de boleto. Verifique!");
                }
                throw;
            }
        }

        /// <summary>
        /// The patch body carries only the new due date, and the boleto is chosen by idBoleto.
        /// Unlike issuing, no request id is generated here.
        /// </summary>
        public async Task<AlteracaoResponse> AlterarDataVencimentoBoleto(string idBoleto, DateTime dataVencimento, string idempotencyKey)
        {
            try
            {
                var alteracaoResponse = AlteracaoResponse.Criar()
                                                        .ComData(dataVencimento);

                return await _apiDePagar.PatchTransacaoV2Async(alteracaoResponse, idBoleto, idempotencyKey);
            }
            catch (Exception ex)
            {
                // The logger is created only when the call fails; the exception then goes back to
                // the caller unchanged.
                var log = LoggerFactory.CreateLog();
                log.LogError("Alterar Data Vencimento Boleto", ex);
                throw;
            }
        }
    }
}
