/*
 * Declares record 1105: six fields at positions 02 to 07, with a 64-bit NUM_DOC. It also holds a
 * list of 1110 records, fed by CriarRegistro1110 or AdicionarRegistro1110.
 */
using System;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco1
{
	public interface IRegistro1105 : File.IRegistro
	{
		//02
		String COD_MOD { get; set; }
		//03
		String SERIE { get; set; }
		//04
		Int64 NUM_DOC { get; set; }
		//05
		String CHV_NFE { get; set; }
		//06
		DateTime DT_DOC { get; set; }
		//07
		String COD_ITEM { get; set; }

		List<IRegistro1110> Registro1110 { get; set; }

		IRegistro1110 CriarRegistro1110();
		void AdicionarRegistro1110(IRegistro1110 registro1110);
	}
}
