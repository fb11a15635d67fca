/*
 * Declares record 1350, identified by SERIE, FABRICANTE and MODELO with a TIPO_MEDICAO enum. It
 * owns two independent child lists, 1360 and 1370, each with its own Criar and Adicionar pair. Its
 * position markers go from 04 straight to 07.
 */
using System;
using System.Collections.Generic;
using TIndMedicao = MelriRa.Infrastructure.Crosscutting.Enum.TipoMedicao;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco1
{
	public interface IRegistro1350 : File.IRegistro
	{
		//02
		string SERIE { get; set; }
		//03
		string FABRICANTE { get; set; }
		//04
		String MODELO { get; set; }
		//07
		TIndMedicao TIPO_MEDICAO { get; set; }

		List<IRegistro1360> Registro1360 { get; set; }

		IRegistro1360 CriarRegistro1360();
		void AdicionarRegistro1360(IRegistro1360 registro1360);

		List<IRegistro1370> Registro1370 { get; set; }

		IRegistro1370 CriarRegistro1370();
		void AdicionarRegistro1370(IRegistro1370 registro1370);
	}
}
