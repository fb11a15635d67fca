/*
 * Provides placeholder room types for the reservation model. RoomDtoNull hides each RoomDto member
 * with new rather than overriding it. Its null-checking properties therefore apply only when the
 * object is typed as RoomDtoNull; through a RoomDto reference the base members are used. Its
 * reference-typed properties throw until they are assigned, unlike the other placeholders, which
 * return defaults. RoomsDtoNull reports an empty room list, and its type fills the empty list that
 * ReservaHunitDtoNull.Rooms returns.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Service.ApiHunit.Classes.Reservation;

namespace MelriRa.Application.Main.Dto.Cadastros.Hunit
{
    public class RoomDtoNull : RoomDto
    {
        /// <summary>
        /// Nothing initializes these fields, so they all start null and the matching getters fail
        /// on a fresh instance.
        /// </summary>
        private string _id;
        private string _roomLocatorId;
        private string _roomTypeId;
        private string _status;
        private string _arrivalDate;
        private string _departureDate;
        private IEnumerable<AgeChildren> _ageChildren;
        private string _totalValue;
        private string _remark;
        private IEnumerable<Addons> _addons;
        private IEnumerable<DailyRates> _dailyRates;
        private Guest _guest;

        new public string Id
        {
            // Reading before a value is set throws InvalidOperationException with the property
            // name as its message; for example, new RoomDtoNull().Id throws with message "Id". The
            // setter refuses null, so once a value is set the getter always succeeds.
            get => _id ?? throw new InvalidOperationException(nameof(Id));
            set => _id = value ?? throw new ArgumentNullException(nameof(value));
        }

        new public string RoomLocatorId
        {
            get => _roomLocatorId ?? throw new InvalidOperationException(nameof(RoomLocatorId));
            set => _roomLocatorId = value ?? throw new ArgumentNullException(nameof(value));
        }

        new public string RoomTypeId
        {
            get => _roomTypeId ?? throw new InvalidOperationException(nameof(RoomTypeId));
            set => _roomTypeId = value ?? throw new ArgumentNullException(nameof(value));
        }

        new public string Status
        {
            get => _status ?? throw new InvalidOperationException(nameof(Status));
            set => _status = value ?? throw new ArgumentNullException(nameof(value));
        }

        new public string ArrivalDate
        {
            get => _arrivalDate ?? throw new InvalidOperationException(nameof(ArrivalDate));
            set => _arrivalDate = value ?? throw new ArgumentNullException(nameof(value));
        }

        new public string DepartureDate
        {
            get => _departureDate ?? throw new InvalidOperationException(nameof(DepartureDate));
            set => _departureDate = value ?? throw new ArgumentNullException(nameof(value));
        }

        /// <summary>
        /// Value-typed members need no guard: Adults, Children and MealPlan read 0 until assigned.
        /// </summary>
        new public int Adults { get; set; }

        new public int Children { get; set; }

        /// <summary>
        /// AgeChildren, Addons, DailyRates and Guest use the ApiHunit reservation classes imported
        /// above rather than DTO types.
        /// </summary>
        new public IEnumerable<AgeChildren> AgeChildren
        {
            get => _ageChildren ?? throw new InvalidOperationException(nameof(AgeChildren));
            set => _ageChildren = value ?? throw new ArgumentNullException(nameof(value));
        }

        new public string TotalValue
        {
            get => _totalValue ?? throw new InvalidOperationException(nameof(TotalValue));
            set => _totalValue = value ?? throw new ArgumentNullException(nameof(value));
        }

        new public string Remark
        {
            get => _remark ?? throw new InvalidOperationException(nameof(Remark));
            set => _remark = value ?? throw new ArgumentNullException(nameof(value));
        }

        new public IEnumerable<Addons> Addons
        {
            get => _addons ?? throw new InvalidOperationException(nameof(Addons));
            set => _addons = value ?? throw new ArgumentNullException(nameof(value));
        }

        new public IEnumerable<DailyRates> DailyRates
        {
            get => _dailyRates ?? throw new InvalidOperationException(nameof(DailyRates));
            set => _dailyRates = value ?? throw new ArgumentNullException(nameof(value));
        }

        new public int MealPlan { get; set; }

        new public Guest Guest
        {
            get => _guest ?? throw new InvalidOperationException(nameof(Guest));
            set => _guest = value ?? throw new ArgumentNullException(nameof(value));
        }
    }

    public class RoomsDtoNull : RoomsDto
    {
        public override IEnumerable<RoomDto> Room
        {
            // Returns a new, empty List<RoomDtoNull> on each read. It works as
            // IEnumerable<RoomDto> through covariance because RoomDtoNull derives from RoomDto.
            get => new List<RoomDtoNull>()!;
        }
    }
}
