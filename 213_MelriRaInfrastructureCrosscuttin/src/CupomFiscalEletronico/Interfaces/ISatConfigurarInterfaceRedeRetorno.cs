/*
 * Network-setup result holding only the shared return fields, built from a native pointer.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using static System.Int32;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces
{
    public interface ISatConfigurarInterfaceRedeRetorno : ISatRetornoDefault
    {
        ISatConfigurarInterfaceRedeRetorno ComRetorno(IntPtr retorno);
    }
}
