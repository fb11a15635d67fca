/*
 * Null-object TotalDto whose four totals always read Decimal.Zero.
 */
using System;

namespace MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos
{
	public class TotalDtoNull : TotalDto
	{
		    /// <summary>
		    /// Only the getter is overridden, so values assigned through the inherited setter are
		    /// kept by the base but never returned.
		    /// </summary>
		    public override Decimal TotalPago
		    {
		        get
		        {
		            return Decimal.Zero;
		        }
		    }
		    public override Decimal TotalAtrasado
		    {
		        get
		        {
		            return Decimal.Zero;
		        }
		    }
		    public override Decimal TotalEmAberto
		    {
		        get
		        {
		            return Decimal.Zero;
		        }
		    }
		    public override Decimal TotalPendente
		    {
		        get
		        {
		            return Decimal.Zero;
		        }
		    }

		public TotalDtoNull() { }
	}
}
