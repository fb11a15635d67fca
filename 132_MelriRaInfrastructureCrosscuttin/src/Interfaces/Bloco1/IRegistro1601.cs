/*
 * Declares leaf record 1601: two code strings, COD_PART_IP and COD_PART_IT, followed by three
 * non-nullable decimal totals.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco1
{
	public interface IRegistro1601 : File.IRegistro
	{
		//02
		String COD_PART_IP { get; set; }
		//03
		String COD_PART_IT { get; set; }
		//04
		Decimal TOT_VS { get; set; }
		//05
		Decimal TOT_ISS { get; set; }
		//06
		Decimal TOT_OUTROS { get; set; }
	}
}
