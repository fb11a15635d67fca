/*
 * Declares block 9 as four single-record properties, 9001, 9900, 9990 and 9999. There are no Criar
 * methods, so callers assign each record themselves.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco9
{
	public interface IBloco9 : IBloco
	{
		IRegistro9001 Registro9001 { get; set; }
		IRegistro9900 Registro9900 { get; set; }
		IRegistro9990 Registro9990 { get; set; }
		IRegistro9999 Registro9999 { get; set; }
	}
}
