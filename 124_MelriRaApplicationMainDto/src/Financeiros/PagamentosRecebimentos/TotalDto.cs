/*
 * Holds four money totals as settable decimals, with no check that they add up or stay
 * non-negative.
 */
using System;

namespace MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos
{
	/// <summary>
	/// KnownType admits TotalDtoNull in DataContract serialization.
	/// </summary>
	[System.Runtime.Serialization.KnownType(typeof(TotalDtoNull))]public class TotalDto
	{
		    public virtual Decimal TotalPago { get; set; }
		    public virtual Decimal TotalAtrasado { get; set; }
		    public virtual Decimal TotalEmAberto { get; set; }
		    public virtual Decimal TotalPendente { get; set; }

		public TotalDto() { }
	}
}
