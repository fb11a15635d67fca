/*
 * Declares leaf record 1600: a COD_PART string with non-nullable decimal TOT_CREDITO and
 * TOT_DEBITO.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco1
{
	public interface IRegistro1600 : File.IRegistro
	{
		//02
		String COD_PART { get; set; }
		//03
		Decimal TOT_CREDITO { get; set; }
		//04
		Decimal TOT_DEBITO { get; set; }
	}
}
