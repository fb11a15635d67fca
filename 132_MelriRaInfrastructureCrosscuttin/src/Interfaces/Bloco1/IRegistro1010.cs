/*
 * Carries the thirteen string indicators of record 1010, at positions 02 to 14, with no child
 * records. Being plain strings, they are not limited to any value set by their type, so whatever
 * is assigned is what the record holds.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco1
{
    public interface IRegistro1010 : File.IRegistro
    {
		//02
		String IND_EXP { get; set; }
		//03
		String IND_CCRF { get; set; }
		//04
		String IND_COMB { get; set; }
		//05
		String IND_USINA { get; set; }
		//06
		String IND_VA { get; set; }
		//07
		String IND_EE { get; set; }
		//08
		String IND_CART { get; set; }
		//09
		String IND_FORM { get; set; }
		//10
		String IND_AER { get; set; }
		//11
		String IND_GIAF1 { get; set; }
		//12
		String IND_GIAF2 { get; set; }
		//13
		String IND_GIAF3 { get; set; }
		//14
		String IND_GIAF4 { get; set; }
	}
}
