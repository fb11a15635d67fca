/*
 * Declares record 1920 with twelve decimal amounts at positions 02 to 13. None is nullable, so
 * each always carries a number, and an absent amount has to be written as a value such as 0. Below
 * it hangs a list of 1921 children, fed by CriarRegistro1921 or AdicionarRegistro1921.
 */
using System;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco1
{
	public interface IRegistro1920 : File.IRegistro
	{
		//02
		Decimal VL_TOT_TRANSF_DEBITOS_OA { get; set; }
		//03
		Decimal VL_TOT_AJ_DEBITOS_OA { get; set; }
		//04
		Decimal VL_ESTORNOS_CRED_OA { get; set; }
		//05
		Decimal VL_TOT_TRANSF_CREDITOS_OA { get; set; }
		//06
		Decimal VL_TOT_AJ_CREDITOS_OA { get; set; }
		//07
		Decimal VL_ESTORNOS_DEB_OA { get; set; }
		//08
		Decimal VL_SLD_CREDOR_ANT_OA	{ get; set; }
		//09
		Decimal VL_SLD_APURADO_OA { get; set; }
		//10
		Decimal VL_TOT_DED { get; set; }
		//11
		Decimal VL_ICMS_RECOLHER_OA { get; set; }
		//12
		Decimal VL_SLD_CREDOR_TRANSP_OA { get; set; }
		//13
		Decimal DEB_ESP_OA { get; set; }
		
		List<IRegistro1921> Registro1921 { get; set; }
		IRegistro1921 CriarRegistro1921();
		void AdicionarRegistro1921(IRegistro1921 registro1921);
	}
}
