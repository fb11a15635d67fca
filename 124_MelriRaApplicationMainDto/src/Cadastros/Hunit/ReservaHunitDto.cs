/*
 * Holds one reservation as a serializable DTO. Every string field starts as an empty string, the
 * dates start at DateTime.MinValue, and the room, guest and payment members start as empty lists
 * or objects of their Null subtypes, so a fresh instance returns empty values rather than null
 * until a setter assigns something else. Two read-only properties derive Portuguese display text
 * and a hex color from Status.
 */
#nullable disable
namespace MelriRa.Application.Main.Dto.Cadastros.Hunit;

using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Runtime.Serialization;

/// <summary>
/// Registers ReservaHunitDtoNull with the data contract serializer, so an instance of that subtype
/// can be written where a ReservaHunitDto is declared.
/// </summary>
[KnownType(typeof(ReservaHunitDtoNull))]
public class ReservaHunitDto : EntityDto
{
	private string HotelIdNull = string.Empty;
	public virtual string HotelId { get { return HotelIdNull; }  set { HotelIdNull = value; } }
	private string PortalIdNull = string.Empty;
	public virtual string PortalId { get { return PortalIdNull; } set { PortalIdNull = value; } }
	private string IdReservaNull = string.Empty;
	public virtual string IdReserva { get { return IdReservaNull; } set { IdReservaNull = value; } }
	private string StatusNull = string.Empty;
	public virtual string Status { get { return StatusNull; } set { StatusNull = value; } }
	public virtual int PaymentType { get; set; } = 0;
	private string RemarkNull = string.Empty;
	public virtual string Remark { get { return RemarkNull; } set { RemarkNull = value; } }

    private string CurrencyCodeNull = string.Empty;
    public virtual string CurrencyCode { get { return CurrencyCodeNull; } set { CurrencyCodeNull = value; } }

    private string LocatorIdNull = string.Empty;
	public virtual string LocatorId { get { return LocatorIdNull; } set { LocatorIdNull = value; } }

	private string TotalValueNull = string.Empty;
	public virtual string TotalValue { get { return TotalValueNull; } set { TotalValueNull = value; } }
	/// <summary>
	/// An empty List&lt;RoomsDtoNull&gt; fits the IEnumerable&lt;RoomsDto&gt; field through the
	/// covariance of IEnumerable&lt;T&gt;. The same applies to Payment below.
	/// </summary>
	private IEnumerable<RoomsDto> RoomsNull = new List<RoomsDtoNull>();
	public virtual IEnumerable<RoomsDto> Rooms { get { return RoomsNull; } set { RoomsNull = value; } }
	private GuestDto GuestNull = new GuestDtoNull();
	public virtual GuestDto Guest { get { return GuestNull; } set { GuestNull = value; } }
	private IEnumerable<PaymentDto> PaymentNull = new List<PaymentDtoNull>();
	public virtual IEnumerable<PaymentDto> Payment { get { return PaymentNull; } set { PaymentNull = value; } }
	/// <summary>
	/// These dates are not nullable, so callers must compare against DateTime.MinValue to tell a
	/// date that was never set.
	/// </summary>
	public virtual System.DateTime CreateDateTime { get; set; } = System.DateTime.MinValue;
	public virtual System.DateTime CancellationDateTime { get; set; } = System.DateTime.MinValue;
	private string CollectTypeNull = string.Empty;
	public virtual string CollectType { get { return CollectTypeNull; } set { CollectTypeNull = value; } }
	public string StatusToText { 
		get {
            // Lower-casing makes the match case-insensitive, so "Cancel" and "CANCEL" both give
            // "Reserva cancelada". Any other status, including the empty default, falls through to
            // "Nova reserva".
            if (Status.ToLower().Equals("cancel")) return "Reserva cancelada";
            if (Status.ToLower().Equals("modify")) return "Reserva modificada";
            return "Nova reserva";
        } 
	}
	public string CorStatus
	{
		get
		{
			// Checks the statuses in the same order as StatusToText, so each display text is
			// paired with one color: cancel, then modify, then the default for everything else.
			if (Status.ToLower().Equals("cancel")) return "#e3291b";
			if (Status.ToLower().Equals("modify")) return "#2b50b5";
			return "#008000";
		}
	}
	public virtual int SequenciaNumeracao { get; set; }
}
