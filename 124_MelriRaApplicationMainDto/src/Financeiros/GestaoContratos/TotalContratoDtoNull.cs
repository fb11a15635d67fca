/*
 * Null-object variant of TotalContratoDto whose six counts all read as zero, for callers that need
 * a totals object when there are no counts.
 */
using System;

namespace MelriRa.Application.Main.Dto.Financeiros.GestaoContratos
{
	public class TotalContratoDtoNull : TotalContratoDto
	{
		    /// <summary>
		    /// Each override replaces only the getter. The inherited auto-property setter still
		    /// stores assigned values, but reads ignore them and return 0.
		    /// </summary>
		    public override Int32 TotalContratosValido
		    {
		        get
		        {
		            return 0;
		        }
		    }
		    public override Int32 TotalContratosVencido
		    {
		        get
		        {
		            return 0;
		        }
		    }
		    public override Int32 TotalContratosCancelado
		    {
		        get
		        {
		            return 0;
		        }
		    }
		    public override Int32 TotalContratos
		    {
		        get
		        {
		            return 0;
		        }
		    }
		    public override Int32 TotalContratosMensais
		    {
		        get
		        {
		            return 0;
		        }
		    }
		    public override Int32 TotalContratosOutros
		    {
		        get
		        {
		            return 0;
		        }
		    }

		public TotalContratoDtoNull() { }
	}
}
