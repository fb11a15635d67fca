/*
 * Declares leaf record 1320, keyed by NUM_BICO. Only VOL_AFERI is nullable, so it alone can stay
 * empty, while the other integers and decimals always carry a value.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco1
{
	public interface IRegistro1320 : File.IRegistro
	{
		//02
		Int32 NUM_BICO { get; set; }
		//03
		Int32 NR_INTERV { get; set; }
		//04
		String MOT_INTERV { get; set; }
		//05
		String NOM_INTERV { get; set; }
		//06
		String CNPJ_INTERV { get; set; }
		//07
		String CPF_INTERV { get; set; }
		//08
		Decimal VAL_FECHA { get; set; }
		//09
		Decimal VAL_ABERT { get; set; }
		//10
		Decimal? VOL_AFERI	{ get; set; }
		//11
		Decimal VOL_VENDAS { get; set; }
	}
}
