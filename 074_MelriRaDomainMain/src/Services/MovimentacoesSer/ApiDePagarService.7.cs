/*
 * Asks for a refund of a Shipay charge, given its id. It builds a refund request, sends it through
 * the apiDePagarServicePagarMe client and returns the typed response. Any failure is logged and
 * thrown again.
 */
using MelriRa.Application.Main.Dto.Entities.Entidades;
using MelriRa.Application.Main.Dto.Subset;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Kind.Return;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.Mapping;
using MelriRa.Infrastructure.Crosscutting.Resources;
using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar;
using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes;
using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Base;
using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Base.Request;
using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Base.Response;
using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Shipay;
using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Enum;
using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Exceptions;
using MelriRa.Infrastructure.Data.Core.Helper;
using EntityStatus = MelriRa.Infrastructure.Crosscutting.Enum.EntityStatus;
using System;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Exceptions.Response;
using MelriRa.Infrastructure.Crosscutting.Utils.Application;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    public partial class ApiDePagarService : IDisposable
    {
        /// <summary>
        /// The given charge id goes into the request as it is; this method does not check it for
        /// null or empty.
        /// </summary>
        public async Task<CobrancaShipayResponse> CriarRefundShipay(string idCobranca)
        {
            try
            {
                var refundCobrancaShipay = RefundCobrancaShipay.Criar().ComIdCobranca(idCobranca);

                // Each call creates two new GUID strings, so a repeated call never sends the same
                // values for these two arguments.
                var data = await apiDePagarServicePagarMe
                    .PostTransacaoV2Async<CobrancaShipayResponse>(refundCobrancaShipay, Guid.NewGuid().ToString(), Guid.NewGuid().ToString());

                return data;
            }
            catch (Exception e)
            {
                LoggerFactory.CreateLog().LogError("Estornar cobrança Shipay", e);

                // Callers get a plain Exception that holds only the formatted text, not the
                // original exception type; the original exception goes only to the log above.
                throw new Exception(e.ExceptionFormat());
            }
        }
    }
}
