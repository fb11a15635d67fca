/*
 * Declares record 1300, keyed by COD_ITEM and DT_FECH, with nine non-nullable decimal columns, so
 * an absent amount has to be given as a number such as 0. Its 1310 children sit in a list fed by
 * CriarRegistro1310 or AdicionarRegistro1310.
 */
using System;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco1
{
	public interface IRegistro1300 : File.IRegistro
	{
		//02
		string COD_ITEM { get; set; }
		//03
		DateTime DT_FECH { get; set; }
		//04
		decimal ESTQ_ABERT { get; set; }
		//05
		decimal VOL_ENTR { get; set; }
		//06
		decimal VOL_DISP { get; set; }
		//07
		decimal VOL_SAIDAS { get; set; }
		//08
		decimal ESTQ_ESCR { get; set; }
		//09
		decimal VAL_AJ_PERDA { get; set; }
		//10
		decimal VAL_AJ_GANHO { get; set; }
		//11
		decimal FECH_FISICO { get; set; }

		List<IRegistro1310> Registro1310 { get; set; }

		IRegistro1310 CriarRegistro1310();
		void AdicionarRegistro1310(IRegistro1310 registro1310);
	}
}
