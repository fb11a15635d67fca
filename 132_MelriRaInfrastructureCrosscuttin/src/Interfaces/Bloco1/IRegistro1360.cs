/*
 * Declares leaf record 1360: a NUM_LACRE string and a non-nullable DT_APLICACAO date.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco1
{
	public interface IRegistro1360 : File.IRegistro
	{
		//02
		String NUM_LACRE { get; set; }
		//04
		DateTime DT_APLICACAO { get; set; }
	}
}
