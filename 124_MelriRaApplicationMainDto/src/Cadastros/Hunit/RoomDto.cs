/*
 * Describes one room of a reservation, along with a guest null object and a wrapper that lists
 * rooms. RoomDto uses the same pattern as the reservation DTO: strings default to empty, and
 * collections and the guest default to empty lists or objects of their Null subtypes. Total is
 * computed on each read from TotalValue rather than stored. GuestDtoNull makes each guest property
 * it overrides read as empty. RoomsDto only carries a collection of RoomDto.
 */
#nullable disable
namespace MelriRa.Application.Main.Dto.Cadastros.Hunit;

using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Runtime.Serialization;

[KnownType(typeof(RoomsDtoNull))]
public class RoomDto : EntityDto
{
    private string IdHunitNull = string.Empty;
    public string IdHunit { get { return IdHunitNull; } set { IdHunitNull = value; } }
    private string RoomLocatorIdNull = string.Empty;
    public string RoomLocatorId { get { return RoomLocatorIdNull; } set { RoomLocatorIdNull = value; } }
    private string RoomTypeIdNull = string.Empty;
    public string RoomTypeId { get { return RoomTypeIdNull; } set { RoomTypeIdNull = value; } }
    private string StatusNull = string.Empty;
    public string Status { get { return StatusNull; } set { StatusNull = value; } }
    private string ArrivalDateNull = string.Empty;
    public string ArrivalDate { get { return ArrivalDateNull; } set { ArrivalDateNull = value; } }
    private string DepartureDateNull = string.Empty;
    public string DepartureDate { get { return DepartureDateNull; } set { DepartureDateNull = value; } }
    public int Adults { get; set; }
    public int Children { get; set; }
    /// <summary>
    /// Children and AgeChildren are separate properties, and nothing here keeps the count and the
    /// list the same length.
    /// </summary>
    private IEnumerable<AgeChildrenDto> AgeChildrenNull = new List<AgeChildrenDtoNull>();
    public IEnumerable<AgeChildrenDto> AgeChildren { get { return AgeChildrenNull; } set { AgeChildrenNull = value; } }
    private string TotalValueNull = string.Empty;
    public string TotalValue { get { return TotalValueNull; } set { TotalValueNull = value; } }
    /// <summary>
    /// Computed on every read by passing the TotalValue string to
    /// HelperString.ToDecimal(TotalValue, 2, 0) and prefixing "R$ ". It is virtual, so a subtype
    /// can replace the formatting.
    /// </summary>
    public virtual string Total { get { return $"R$ {HelperString.ToDecimal(TotalValue, 2, 0)}"; } }
    private string RemarkNull = string.Empty;
    public string Remark { get { return RemarkNull; } set { RemarkNull = value; } }
    private IEnumerable<AddonsDto> AddonsNull = new List<AddonsDtoNull>();
    public IEnumerable<AddonsDto> Addons { get { return AddonsNull; } set { AddonsNull = value; } }
    private IEnumerable<DailyRatesDto> DailyRatesNull = new List<DailyRatesDtoNull>();
    public IEnumerable<DailyRatesDto> DailyRates { get { return DailyRatesNull; } set { DailyRatesNull = value; } }
    public int MealPlan { get; set; }
    private GuestDto GuestNull = new GuestDtoNull();
    public GuestDto Guest { get { return GuestNull; } set { GuestNull = value; } }
}

/// <summary>
/// Serves as a null object for GuestDto. Each override supplies only a getter that returns a
/// constant empty value, so reads through these properties stay empty whatever is assigned.
/// </summary>
public class GuestDtoNull : GuestDto
{
    public override string FirstName { get { return string.Empty; } }
    public override string LastName { get { return string.Empty; } }
    public override string Email { get { return string.Empty; } }
    public override string DocumentType { get { return string.Empty; } }
    public override string DocumentNumber { get { return string.Empty; } }
    public override string Phone { get { return string.Empty; } }
    /// <summary>
    /// Builds a new AddressDtoNull on every read, so two reads return different instances and
    /// changes made to one are not kept.
    /// </summary>
    public override AddressDto AddressNovo { get { return new AddressDtoNull(); } }
    public override string Address { get { return string.Empty; } }
    public override string Street { get { return string.Empty; } }
    public override string Zipcode { get { return string.Empty; } }
    public override string City { get { return string.Empty; } }
    public override string Country { get { return string.Empty; } }
}

[KnownType(typeof(RoomsDtoNull))]
public class RoomsDto : EntityDto
{
    /// <summary>
    /// Defaults to an empty List&lt;RoomDtoNull&gt;, which fits the field through
    /// IEnumerable&lt;T&gt; covariance, so Room reads as empty rather than null until it is set.
    /// </summary>
    private IEnumerable<RoomDto> RoomNull = new List<RoomDtoNull>();
    public virtual IEnumerable<RoomDto> Room { get { return RoomNull; } set { RoomNull = value; } }
}
