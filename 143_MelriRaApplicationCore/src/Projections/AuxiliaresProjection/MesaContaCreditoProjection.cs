/*
 * Projects table-account credits into MesaContaCreditoMobileDto, one at a time or as a sequence.
 * Each optional payment-transaction record is projected only when present and otherwise left null.
 * The built DTO is then handed, with the entity, to a further ProjectedAsDto overload.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
    public static class MesaContaCreditoProjection
    {
        public static MesaContaCreditoMobileDto ProjectedAsMobileDto(this MesaContaCredito mesaContaCredito)
        {
            return new MesaContaCreditoMobileDto
            {
                DataHora = mesaContaCredito.DataHora.ToString("dd/MM/yyyy HH:mm"),
                NumeroMesaConta = mesaContaCredito.NumeroMesaConta,
                Valor = mesaContaCredito.Valor,
                EspecieRecebimentoCodigo = mesaContaCredito.EspecieRecebimento.Codigo,
                PagamentoTransacaoCartaoPos = HelperObject.IsNull(mesaContaCredito.PagamentoTransacaoCartaoPos) ? null : mesaContaCredito.PagamentoTransacaoCartaoPos.ProjectedAsDto(),
                PagamentoTransacaoTerminalPos = HelperObject.IsNull(mesaContaCredito.PagamentoTransacaoTerminalPos) ? null : mesaContaCredito.PagamentoTransacaoTerminalPos.ProjectedAsDto(),
                PagamentoTransacaoCarteiraDigital = HelperObject.IsNull(mesaContaCredito.PagamentoTransacaoCarteiraDigital) ? null : mesaContaCredito.PagamentoTransacaoCarteiraDigital.ProjectedAsDto(),
                PagamentoTransacaoCarteiraDigitalShipay = HelperObject.IsNull(mesaContaCredito.PagamentoTransacaoCarteiraDigitalShipay) ? null : mesaContaCredito.PagamentoTransacaoCarteiraDigitalShipay.ProjectedAsDto()
            }.ProjectedAsDto(mesaContaCredito);
        }

        public static IEnumerable<MesaContaCreditoMobileDto> ProjectedAsMobileCollectionDto(this IEnumerable<MesaContaCredito> itens)
        {
            var pagamentoTransacoes = itens.ToListEmptyWhenNull();
            // Null or empty input gives Enumerable.Empty; otherwise the Select runs lazily when
            // enumerated.
            return !pagamentoTransacoes.Any() ? Enumerable.Empty<MesaContaCreditoMobileDto>() : pagamentoTransacoes.Select(ProjectedAsMobileDto);
        }
    }
}
