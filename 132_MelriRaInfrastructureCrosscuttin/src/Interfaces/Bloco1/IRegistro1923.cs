/*
 * Declares leaf record 1923: nine fields at positions 02 to 10, with a 64-bit NUM_DOC, a
 * non-nullable DT_DOC and a decimal VL_AJ_ITEM.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco1
{
	public interface IRegistro1923 : File.IRegistro
	{
		//02
		String COD_PART { get; set; }
		//03
		String COD_MOD { get; set; }
		//04
		String SER { get; set; }
		//05
		String SUB { get; set; }
		//06
		Int64 NUM_DOC { get; set; }
		//07
		DateTime DT_DOC { get; set; }
		//08
		String COD_ITEM { get; set; }
		//09
		Decimal VL_AJ_ITEM { get; set; }
		//10
		String CHV_DOCe { get; set; }
	}
}
