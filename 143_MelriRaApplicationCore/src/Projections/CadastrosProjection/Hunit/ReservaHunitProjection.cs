/*
 * Converts ReservaHunit reservations to ReservaHunitDto and back, composing the guest, payment and
 * room projections for the nested data. A reservation that IsNull reports as null becomes a
 * ReservaHunitDtoNull instead of a populated DTO. On the way in, Morfar rebuilds the guest, the
 * payment list and the room list through their own Morfar methods before handing them to the Criar
 * builder. The collection method returns an empty sequence for input with no items.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Hunit;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hunit;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Hunit
{
    public static class ReservaHunitProjection
    {
        public static ReservaHunitDto ProjectedAsDto(this ReservaHunit reserva)
        {
            // This check comes before any property of reserva is read in the initializer below.
            if (reserva.IsNull())
            {
                return new ReservaHunitDtoNull();
            }

            // The filled DTO is passed, together with the source reservation, to a ProjectedAsDto
            // overload on ReservaHunitDto, and that call's result is cast back to ReservaHunitDto.
            return (ReservaHunitDto)new ReservaHunitDto
                {
                    // Text values go through ToStringOrEmpty, while CancellationDateTime,
                    // CreateDateTime, PaymentType and SequenciaNumeracao keep their own types.
                    IdReserva = reserva.IdReserva.ToStringOrEmpty(),
                    Rooms = reserva.Rooms.ProjectedAsCollectionDto(),
                    Status = reserva.Status.ToStringOrEmpty(),
                    TotalValue = reserva.TotalValue.ToStringOrEmpty(),
                    CancellationDateTime = reserva.CancellationDateTime,
                    CollectType = reserva.CollectType.ToStringOrEmpty(),
                    CreateDateTime = reserva.CreateDateTime,
                    CurrencyCode = reserva.CurrencyCode.ToStringOrEmpty(),
                    Guest = reserva.Guest.ProjectedAsDto(),
                    HotelId = reserva.HotelId.ToStringOrEmpty(),
                    LocatorId = reserva.LocatorId.ToStringOrEmpty(),
                    Payment = reserva.Payment.ProjectedAsCollectionDto(),
                    PaymentType = reserva.PaymentType,
                    PortalId = reserva.PortalId.ToStringOrEmpty(),
                    Remark = reserva.Remark.ToStringOrEmpty(),
                    SequenciaNumeracao = reserva.SequenciaNumeracao
                }
                .ProjectedAsDto(reserva);
        }

        public static IEnumerable<ReservaHunitDto> ProjectedAsCollectionDto(this IEnumerable<ReservaHunit> reserva)
        {
            var collection = reserva.ToListEmptyWhenNull();

            if (!collection.Any())
            {
                return Enumerable.Empty<ReservaHunitDto>();
            }

            return collection.Select(ProjectedAsDto);
        }


        public static ReservaHunit Morfar(this ReservaHunitDto dto)
        {
            // The nested guest, payments and rooms are converted as call arguments, so each is
            // built before its Com method receives it.
            return ReservaHunit
                .Criar()
                .ComHotelId(dto.HotelId)
                .ComId(dto.IdReserva)
                .ComCancellationDateTime(dto.CancellationDateTime)
                .ComCreateDateTime(dto.CreateDateTime)
                .ComCollectType(dto.CollectType)
                .ComCurrencyCode(dto.CurrencyCode)
                .ComGuest(dto.Guest.Morfar())
                .ComPortalId(dto.PortalId)
                .ComLocatorId(dto.LocatorId)
                .ComPayment(dto.Payment.MorfarCollection())
                .ComPaymentType(dto.PaymentType)
                .ComPortalId(dto.PortalId)
                .ComRemark(dto.Remark)
                .ComRooms(dto.Rooms.MorfarCollection())
                .ComStatus(dto.Status)
                .ComSequenciaNumeracao(dto.SequenciaNumeracao)
                .ComTotalValue(dto.TotalValue);
        }
    }
}
