/*
 * Result of unblocking a SAT, with only the shared return fields, built from a native pointer or a
 * response string.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using static System.Int32;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces
{
    public interface ISatDesbloquearSatRetorno : ISatRetornoDefault
    {
        ISatDesbloquearSatRetorno ComRetorno(IntPtr retorno);
        ISatDesbloquearSatRetorno ComRetorno(string retorno);
    }
}
