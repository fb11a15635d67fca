/*
 * Declares leaf record 1370, tying an integer NUM_BICO to a COD_ITEM string and an integer
 * NUM_TANQUE.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco1
{
	public interface IRegistro1370 : File.IRegistro
	{
		//02
		Int32 NUM_BICO { get; set; }
		//03
		string COD_ITEM { get; set; }
		//04
		Int32 NUM_TANQUE { get; set; }
	}
}
