/*
 * Turns iFood payment data into PagamentoIfoodDto objects, copying the prepaid and pending amounts
 * and projecting each payment method into a MetodoPagamentoIfoodDto. Unlike the option and order
 * projections, neither the payment collection nor the methods list is materialized. The Select
 * therefore runs again every time a result is enumerated.
 */
using System.Collections.Generic;
using System.Linq;

using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosIfood;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.PedidosIfood
{
    public static class PedidoIfoodPagamentoProjection
    {
        public static IEnumerable<PagamentoIfoodDto> ProjectedAsCollectionDto(this IEnumerable<Payment> pagamentos)
        {
            var pagamentosList = HelperIEnumerable.ToListEmptyWhenNull(pagamentos);

            if (!pagamentosList.Any())
            {
                return Enumerable.Empty<PagamentoIfoodDto>();
            }
            else
            {
                var pagamentosDto = pagamentosList.Select(ProjectedAsDto);

                return pagamentosDto;
            }
        }

        public static PagamentoIfoodDto ProjectedAsDto(this Payment pagamento)
        {
            var pagamentoDto = new PagamentoIfoodDto()
            {
                ValorPago = pagamento.prepaid,
                ValorPendente = pagamento.pending,
                MetodosPagamento = pagamento.methods.Select(x => new MetodoPagamentoIfoodDto
                {
                    Valor = x.value,
                    Especie = HelperString.ToStringEmptyWhenNull(x.ObterEspecie()),
                    Metodo = HelperString.ToStringEmptyWhenNull(x.method),
                    TrocoPara = x.cash?.changeFor ?? 0,
                    Tipo = HelperString.ToStringEmptyWhenNull(x.type),
                    BandeiraCartao = HelperString.ToStringEmptyWhenNull(x.card?.brand) ?? string.Empty,
                    Wallet = HelperString.ToStringEmptyWhenNull(x.wallet?.name) ?? string.Empty,
                    Moeda = HelperString.ToStringEmptyWhenNull(x.currency)
                })
            };

            return pagamentoDto;
        }
    }
}
