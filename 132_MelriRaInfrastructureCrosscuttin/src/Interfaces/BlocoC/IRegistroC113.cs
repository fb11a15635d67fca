/*
 * Declares leaf record C113: IND_OPER and IND_EMIT enums through the TIndOper and TIndEmit
 * aliases, then COD_PART, COD_MOD, SER, SUB, a 64-bit NUM_DOC, a non-nullable DT_DOC and CHV_DOCe.
 */
using System;
using TIndEmit = MelriRa.Infrastructure.Crosscutting.Interfaces.EmitenteDoDocumentoFiscal;
using TIndOper = MelriRa.Infrastructure.Crosscutting.Enum.TipoDeOperacao;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC
{
	public interface IRegistroC113 : File.IRegistro
	{
		//02
		TIndOper IND_OPER { get; set; }
		//03
		TIndEmit IND_EMIT { get; set; }
		//04
		string COD_PART { get; set; }
		//05
		string COD_MOD { get; set; }
		//06
		string SER { get; set; }
		//07
		string SUB { get; set; }
		//08
		Int64 NUM_DOC { get; set; }
		//09
		DateTime DT_DOC { get; set; }
		//10
		string CHV_DOCe { get; set; }
	}
}
