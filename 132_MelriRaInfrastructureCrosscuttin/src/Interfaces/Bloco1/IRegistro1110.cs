/*
 * Declares leaf record 1110: nine fields at positions 02 to 10, with QTD a decimal paired with the
 * UNID string, and no child records.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco1
{
	public interface IRegistro1110 : File.IRegistro
	{
		//02
		String COD_PART { get; set; }
		//03
		String COD_MOD { get; set; }
		//04
		String SER { get; set; }
		//05
		Int64 NUM_DOC { get; set; }
		//06
		DateTime DT_DOC { get; set; }
		//07
		String CHV_NFE { get; set; }
		//08
		String NR_MEMO { get; set; }
		//09
		Decimal QTD { get; set; }
		//10
		String UNID { get; set; }
	}
}
