/*
 * Declares record 1990, whose only field QTD_LIN_1 holds an Int32 line count for block 1.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco1
{
	public interface IRegistro1990 : File.IRegistro
	{
		//02
		Int32 QTD_LIN_1 { get; set; }
	}
}
