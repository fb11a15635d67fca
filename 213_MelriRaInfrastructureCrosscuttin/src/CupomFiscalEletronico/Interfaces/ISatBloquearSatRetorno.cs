/*
 * Result of blocking a SAT, carrying only the shared return fields and built fluently from a
 * native pointer or a response string.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;
using System;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Types;
using static System.Int32;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces
{
    public interface ISatBloquearSatRetorno : ISatRetornoDefault
    {
        ISatBloquearSatRetorno ComRetorno(IntPtr retorno);
        ISatBloquearSatRetorno ComRetorno(string retorno);
    }
}
