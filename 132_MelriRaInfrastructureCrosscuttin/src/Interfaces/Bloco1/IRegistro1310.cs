/*
 * Declares record 1310, keyed by the integer NUM_TANQUE and repeating the decimal columns of 1300
 * from ESTQ_ABERT to FECH_FISICO, plus CAP_TANQUE. None is nullable, and its 1320 children sit in
 * a list fed by CriarRegistro1320 or AdicionarRegistro1320.
 */
using System;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco1
{
	public interface IRegistro1310 : File.IRegistro
	{
		//02
		Int32 NUM_TANQUE { get; set; }
		//03
		Decimal ESTQ_ABERT	{ get; set; }
		//04
		Decimal VOL_ENTR { get; set; }
		//05
		Decimal VOL_DISP { get; set; }
		//06
		Decimal VOL_SAIDAS { get; set; }
		//07
		Decimal ESTQ_ESCR { get; set; }
		//08
		Decimal VAL_AJ_PERDA { get; set; }
		//09
		Decimal VAL_AJ_GANHO { get; set; }
		//10
		Decimal FECH_FISICO { get; set; }
		//11
		Decimal CAP_TANQUE { get; set; }

		List<IRegistro1320> Registro1320 { get; set; }

		IRegistro1320 CriarRegistro1320();
		void AdicionarRegistro1320(IRegistro1320 registro1320);
	}
}
