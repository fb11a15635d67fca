/*
 * Converts Payment aggregates to PaymentDto objects and back, and does the same for sequences of
 * them. Morfar feeds the DTO values into the Criar builder one Com call at a time, in a different
 * order from the outbound initializer but covering the same ten fields. Both collection methods
 * return an empty sequence when the input has no items and otherwise map lazily with Select.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Hunit;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hunit;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Hunit
{
    public static class PaymentProjection
    {
        public static PaymentDto ProjectedAsDto(this Payment payment)
        {
            // The amounts InstallmentValue and PrePaymentValue and the card and code fields are
            // turned into text here, while ExpireDate, NumberOfInstallments and PrePaymentCharged
            // keep their own types and are passed back unchanged by Morfar.
            return new PaymentDto
                {
                    AuthorizationCode = payment.AuthorizationCode.ToStringOrEmpty(),
                    CardHolderName = payment.CardHolderName.ToStringOrEmpty(),
                    CardNumber = payment.CardNumber.ToStringOrEmpty(),
                    CardType = payment.CardType.ToStringOrEmpty(),
                    ExpireDate = payment.ExpireDate,
                    InstallmentValue = payment.InstallmentValue.ToStringOrEmpty(),
                    NumberOfInstallments = payment.NumberOfInstallments,
                    PrePaymentCharged = payment.PrePaymentCharged,
                    PrePaymentValue = payment.PrePaymentValue.ToStringOrEmpty(),
                    SeriesCode = payment.SeriesCode.ToStringOrEmpty()
                };
        }

        public static IEnumerable<PaymentDto> ProjectedAsCollectionDto(this IEnumerable<Payment> payment)
        {
            // The list is built once, so the emptiness check and the Select below read the same
            // items.
            var collection = payment.ToListEmptyWhenNull();

            if (!collection.Any())
            {
                return Enumerable.Empty<PaymentDto>();
            }

            return collection.Select(ProjectedAsDto);
        }


        public static Payment Morfar(this PaymentDto dto)
        {
            return Payment
                .Criar()
                .ComAuthorizationCode(dto.AuthorizationCode)
                .ComCardHolderName(dto.CardHolderName)
                .ComCardNumber(dto.CardNumber)
                .ComCardType(dto.CardType)
                .ComInstallmentValue(dto.InstallmentValue)
                .ComNumberOfInstallments(dto.NumberOfInstallments)
                .ComPrePaymentCharged(dto.PrePaymentCharged)
                .ComPrePaymentValue(dto.PrePaymentValue)
                .ComSeriesCode(dto.SeriesCode)
                .ComExpireDate(dto.ExpireDate);
        }

        /// <summary>
        /// Because Select is deferred, Morfar runs again for each element every time the returned
        /// sequence is enumerated.
        /// </summary>
        public static IEnumerable<Payment> MorfarCollection(this IEnumerable<PaymentDto> payments)
        {
            return !payments.ToListEmptyWhenNull().Any()
                ? Enumerable.Empty<Payment>()
                : payments.Select(Morfar);
        }
    }
}
