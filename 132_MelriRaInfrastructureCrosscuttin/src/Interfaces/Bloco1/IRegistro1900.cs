/*
 * Declares record 1900, pairing an IND_APUR_ICMS enum with a free-text DESCR_COMPL_OUT_APUR. It
 * holds the list of 1910 children fed by CriarRegistro1910 or AdicionarRegistro1910.
 */
using System;
using System.Collections.Generic;
using TIndOutraOperacaoICMS = MelriRa.Infrastructure.Crosscutting.Enum.IndicadorOutraOperacaoICMS;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco1
{
	public interface IRegistro1900 : File.IRegistro
	{
		//02
		TIndOutraOperacaoICMS IND_APUR_ICMS { get; set; }
		//03
		String DESCR_COMPL_OUT_APUR { get; set; }

		List<IRegistro1910> Registro1910 { get; set; }
		IRegistro1910 CriarRegistro1910();
		void AdicionarRegistro1910(IRegistro1910 registro1910);
	}
}
