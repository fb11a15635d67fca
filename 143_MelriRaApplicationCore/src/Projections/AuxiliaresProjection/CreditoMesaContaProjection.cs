/*
 * Turns restaurant table/account credits into mobile DTOs: the mobile fields are set first, then
 * the DTO passes through the shared ProjectedAsDto projection, one element at a time for
 * collections.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
    public static class CreditoMesaContaProjection
    {
        public static CreditoMesaContaMobileDto ProjectedAsMobileDto(this CreditoMesaConta creditoMesaConta)
        {
            var dto = new CreditoMesaContaMobileDto
            {
                DataHora = creditoMesaConta.DataHora.ToString("dd/MM/yyyy HH:mm"),
                NumeroMesaConta = creditoMesaConta.NumeroMesaConta,
                Valor = creditoMesaConta.Valor,
                EspecieRecebimentoCodigo = creditoMesaConta.EspecieRecebimento.Codigo
            };

            // The result of ProjectedAsDto is cast back to the mobile type, so that call must
            // return a CreditoMesaContaMobileDto or the cast throws.
            return (CreditoMesaContaMobileDto)dto.ProjectedAsDto(creditoMesaConta);
        }

        public static IEnumerable<CreditoMesaContaMobileDto> ProjectedAsMobileCollectionDto(this IEnumerable<CreditoMesaConta> itens)
        {
            var itensValidos = itens.ToListEmptyWhenNull();

            // Select is lazy, so each enumeration of the result projects every element again.
            return itensValidos.Any() ? itensValidos.Select(ProjectedAsMobileDto) : Enumerable.Empty<CreditoMesaContaMobileDto>();
        }
    }
}
