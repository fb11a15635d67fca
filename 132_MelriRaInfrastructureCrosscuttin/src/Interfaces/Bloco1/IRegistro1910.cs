/*
 * Declares record 1910, a DT_INI to DT_FIN range with both dates non-nullable. It holds its list
 * of 1920 children together with their Criar and Adicionar pair.
 */
using System;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco1
{
	public interface IRegistro1910 : File.IRegistro
	{
		//02
		DateTime DT_INI	{ get; set; }
		//03
		DateTime DT_FIN	{ get; set; }
		
		List<IRegistro1920> Registro1920 { get; set; }
		IRegistro1920 CriarRegistro1920();
		void AdicionarRegistro1920(IRegistro1920 registro1920);
	}
}
