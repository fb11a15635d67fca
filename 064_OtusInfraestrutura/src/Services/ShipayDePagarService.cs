/*
 * Wraps a remote payment module for QR-code charges: listing wallets, creating a charge and
 * waiting for its QR code, long-polling for payment, cancelling and refunding. Every remote call
 * goes through Canal, which passes a lambda to the channel returned by DadosSistema.GetService.
 * Outgoing Order data is mapped into the charge builder. Remote charge responses are mapped back,
 * with the remote Portuguese status values translated to approved, expired, cancelled or pending.
 * The only instance state is the origin text fixed in the constructor and stamped on every charge
 * created.
 */
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Shipay;
using MelriRa.Infrastructure.Crosscutting.Service.Shipay.Classes.Orders;
using MelriRa.Infrastructure.Crosscutting.Service.Shipay.Classes.Wallets;
using Otus.Infraestrutura.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Otus.Infraestrutura.Services
{
    public class ShipayDePagarService
    {
        private const int SegundosAguardarPagamento = 20;
        private const int SegundosAguardarQrCode = 30;
        private const int TamanhoMaximoTexto = 100;

        private readonly string _origem;

        public ShipayDePagarService(string origem)
        {
            // The machine name is appended so charges show which computer created them. Limitar
            // keeps only the first 100 characters of the combined text.
            _origem = Limitar($"{origem} - {Environment.MachineName}");
        }

        public async Task<IEnumerable<Wallet>> ObterCarteiras()
        {
            var resposta = await Canal(service => service.ObterCarteirasShipay());
            // A null reply gives the caller null, not an empty list.
            if (resposta is null)
            {
                return null;
            }

            // Entries with no wallet name are dropped, and each name yields one Wallet. The active
            // entry is preferred, else the first one. For example, an inactive "pix" entry
            // followed by an active "pix" entry gives a single active "pix".
            return resposta.wallets.Where(carteira => !string.IsNullOrEmpty(carteira.wallet))
                .GroupBy(carteira => carteira.wallet)
                .Select(carteiras => MorfarCarteira(carteiras.FirstOrDefault(carteira => carteira.active) ?? carteiras.First()))
                .ToList();
        }

        public async Task<OrderResponse> CriarCobranca(Order order)
        {
            var cobranca = await Canal(service => service.CriarCobrancaShipay(MorfarCobranca(order)));
            // The 30-second deadline starts after the create call returns, so time spent creating
            // the charge is not counted.
            var limite = DateTime.Now.AddSeconds(SegundosAguardarQrCode);

            while (string.IsNullOrEmpty(cobranca.qr_code_text))
            {
                // These statuses are final, so waiting longer cannot produce a QR code. The remote
                // error text is used when present.
                if (cobranca.status == "FALHOU" || cobranca.status == "CANCELADO" || cobranca.status == "EXPIRADO")
                {
                    throw new Exception(string.IsNullOrEmpty(cobranca.erro) ? "Não foi possível gerar o QR Code da cobrança." : cobranca.erro);
                }

                var idCobranca = cobranca.id;
                // On timeout the charge is cancelled first, so it does not stay open without a QR
                // code. Errors from that cancel are ignored so that this timeout message is the
                // one thrown.
                if (DateTime.Now > limite)
                {
                    await CancelarSemFalhar(idCobranca);
                    throw new Exception($"O DePagar não devolveu o QR Code da cobrança {idCobranca} a tempo. Tente novamente.");
                }

                // A one-second pause between queries sets the polling rate.
                await Task.Delay(TimeSpan.FromSeconds(1));
                cobranca = await Canal(service => service.ConsultarCobrancaShipay(idCobranca));
            }

            return MorfarOrderResponse(cobranca);
        }

        public async Task<OrderStatusResponse> AguardarPagamento(string idCobranca)
        {
            OrderStatusResponse status;

            do
            {
                // Each remote call is asked to wait up to 20 seconds. The loop repeats while the
                // mapped status is pending, and it has no deadline of its own. Any unrecognised
                // remote status maps to pending and also keeps it waiting.
                var cobranca = await Canal(service => service.AguardarCobrancaShipay(idCobranca, SegundosAguardarPagamento));
                status = MorfarOrderStatusResponse(cobranca);
            } while (status.status == "pending");

            return status;
        }

        public Task CancelarCobranca(string idCobranca)
        {
            return Canal(service => service.CancelarCobrancaShipay(idCobranca));
        }

        public Task EstornarCobranca(string idCobranca)
        {
            return Canal(service => service.EstornarCobrancaShipay(idCobranca));
        }

        /// <summary>
        /// Swallows every exception from the cancel.
        /// </summary>
        private async Task CancelarSemFalhar(string idCobranca)
        {
            try
            {
                await CancelarCobranca(idCobranca);
            }
            catch (Exception)
            {
            }
        }

        private CreateCobrancaShipay MorfarCobranca(Order order)
        {
            // The total is rounded to two decimals, with midpoints rounded to even. Null items
            // become an empty list.
            return CreateCobrancaShipay.Criar()
                .ComOrderRef(GerarReferencia(order.order_ref))
                .ComTotal(Math.Round(order.total, 2))
                .ComWallet(order.wallet)
                .ComOrigem(_origem)
                .ComBuyer(MorfarComprador(order.buyer))
                .ComItems(order.items.ToListEmptyWhenNull().Select(MorfarItem).ToList());
        }

        /// <summary>
        /// Joins the trimmed caller reference and a 32-hex GUID with a hyphen, or uses the GUID
        /// alone when the reference is empty. Past 100 characters the end is kept, so the unique
        /// GUID survives. For example, an 80-character reference gives 113 characters, and its
        /// first 13 are cut.
        /// </summary>
        private static string GerarReferencia(string referencia)
        {
            var descricao = Guid.NewGuid().ToString("N");
            var inicio = referencia.ToStringEmptyWhenNull().Trim();
            var referenciaCobranca = string.IsNullOrEmpty(inicio) ? descricao : $"{inicio}-{descricao}";

            if (referenciaCobranca.Length <= TamanhoMaximoTexto)
            {
                return referenciaCobranca;
            }

            return referenciaCobranca.Substring(referenciaCobranca.Length - TamanhoMaximoTexto);
        }

        /// <summary>
        /// Unlike GerarReferencia, this keeps the start of the text.
        /// </summary>
        private static string Limitar(string texto)
        {
            if (texto.Length <= TamanhoMaximoTexto)
            {
                return texto;
            }

            return texto.Substring(0, TamanhoMaximoTexto);
        }

        private static BuyerCobrancaShipay MorfarComprador(Buyer buyer)
        {
            // A missing buyer is sent as null.
            if (buyer.IsNull())
            {
                return null;
            }

            return new BuyerCobrancaShipay
            {
                cpf = buyer.cpf,
                email = buyer.email,
                first_name = buyer.first_name,
                last_name = buyer.last_name,
                phone = buyer.phone
            };
        }

        private static ItemCobrancaShipay MorfarItem(OrderItem item)
        {
            return new ItemCobrancaShipay
            {
                item_title = item.item_title,
                quantity = item.quantity,
                unit_price = item.unit_price,
            };
        }

        private static Wallet MorfarCarteira(CarteiraShipay carteira)
        {
            var resultado = Wallet.Criar();
            resultado.name = carteira.wallet;
            resultado.active = carteira.active;
            return resultado;
        }

        private static OrderResponse MorfarOrderResponse(CobrancaShipayResponse cobranca)
        {
            return new OrderResponse
            {
                order_id = cobranca.id,
                qr_code = cobranca.qr_code,
                qr_code_text = cobranca.qr_code_text,
                deep_link = cobranca.deep_link,
                status = cobranca.status,
            };
        }

        private static OrderStatusResponse MorfarOrderStatusResponse(CobrancaShipayResponse cobranca)
        {
            // The amount paid is the full total only when the status is approved, and zero
            // otherwise.
            var status = MorfarStatus(cobranca.status);
            var totalOrder = ObterTotal(cobranca.total);

            return new OrderStatusResponse
            {
                order_id = cobranca.id,
                external_id = cobranca.order_ref,
                status = status,
                wallet = cobranca.wallet,
                wallet_payment_id = cobranca.wallet_payment_id,
                total_order = totalOrder,
                paid_amount = status == "approved" ? totalOrder : decimal.Zero
            };
        }

        private static string MorfarStatus(string status)
        {
            // Any status not listed here, null included, is treated as pending.
            switch (status)
            {
                case "PAGO":
                    return "approved";
                case "EXPIRADO":
                    return "expired";
                case "CANCELADO":
                case "FALHOU":
                case "ESTORNO_PENDENTE":
                case "ESTORNADO_PARCIAL":
                case "ESTORNADO":
                    return "cancelled";
                default:
                    return "pending";
            }
        }

        private static decimal ObterTotal(string total)
        {
            // Invariant culture makes "12.50" parse as 12.50 on any machine locale. Null or
            // unparsable text gives zero.
            if (!decimal.TryParse(total, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out var valor))
            {
                return decimal.Zero;
            }

            return valor;
        }

        /// <summary>
        /// Every remote operation in this class goes through here.
        /// </summary>
        private static Task<T> Canal<T>(Func<IDePagarModuleService, Task<T>> func)
        {
            return DadosSistema.GetService().Canal(func);
        }
    }
}
