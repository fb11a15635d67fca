/*
 * Result of a SAT query, holding only the shared return fields and built from a native pointer.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using static System.Int32;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces
{
    public interface ISatConsultarSatRetorno : ISatRetornoDefault
    {
        ISatConsultarSatRetorno ComRetorno(IntPtr retorno);
    }
}
