/*
 * Stands in for a missing reservation, and every getter returns a fixed default. Strings read
 * empty, both timestamps read DateTime.MinValue and numbers read 0. Rooms, guest and payments come
 * back as fresh empty lists or placeholder objects.
 */
using System;
using System.Collections.Generic;

namespace MelriRa.Application.Main.Dto.Cadastros.Hunit
{
    public class ReservaHunitDtoNull : ReservaHunitDto
    {
        public override string HotelId
        {
            get => string.Empty!;
        }

        public override string PortalId
        {
            get => string.Empty!;
        }

        public override string IdReserva
        {
            get => string.Empty!;
        }

        public override string Status
        {
            get => string.Empty!;
        }

        public override DateTime CreateDateTime
        {
            get => DateTime.MinValue;
        }

        public override DateTime CancellationDateTime
        {
            get => DateTime.MinValue;
        }

        public override int PaymentType
        {
            get => 0;
        }

        public override string Remark
        {
            get => string.Empty!;
        }

        public override string CurrencyCode
        {
            get => string.Empty!;
        }

        public override string LocatorId
        {
            get => string.Empty!;
        }

        public override string TotalValue
        {
            get => string.Empty!;
        }

        public override IEnumerable<RoomsDto> Rooms 
        {
            // A new empty list is built on each read and exposed as IEnumerable<RoomsDto> through
            // covariance. Items added after casting it back to a list are lost on the next read.
            get => new List<RoomsDtoNull>()!;
        }

        public override GuestDto Guest
        {
            // Each read returns a different GuestDtoNull instance, so two reads are not
            // reference-equal.
            get => new GuestDtoNull();
        }

        public override IEnumerable<PaymentDto> Payment 
        {
            get => new List<PaymentDtoNull>()!;
        }

        public override string CollectType
        {
            get => string.Empty!;
        }

        public override int SequenciaNumeracao
        {
            get => 0;
        }
    }
}
