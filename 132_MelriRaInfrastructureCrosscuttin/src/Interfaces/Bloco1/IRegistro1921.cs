/*
 * Declares record 1921: a COD_AJ_APUR code, a description and a decimal VL_AJ_APUR. It owns a list
 * of 1923 children reached through CriarRegistro1923 or AdicionarRegistro1923.
 */
using System;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco1
{
	public interface IRegistro1921 : File.IRegistro
	{
		//02
		String COD_AJ_APUR { get; set; }
		//03
		String DESCR_COMPL_AJ { get; set; }
		//04
		Decimal VL_AJ_APUR { get; set; }
		
		List<IRegistro1923> Registro1923 { get; set; }		
		IRegistro1923 CriarRegistro1923();
		void AdicionarRegistro1923(IRegistro1923 registro1923);
	}
}
