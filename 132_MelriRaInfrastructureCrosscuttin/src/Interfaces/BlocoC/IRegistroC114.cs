/*
 * Declares leaf record C114, whose NUM_DOC is an Int32, unlike the Int64 used by C100 and C113.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC
{
	public interface IRegistroC114 : File.IRegistro
	{
		//02
		String COD_MOD { get; set; }
		//03
		String ECF_FAB { get; set; }
		//04
		Int32 ECF_CX { get; set; }
		//05
		Int32 NUM_DOC { get; set; }
		//06
		DateTime DT_DOC { get; set; }
	}
}
