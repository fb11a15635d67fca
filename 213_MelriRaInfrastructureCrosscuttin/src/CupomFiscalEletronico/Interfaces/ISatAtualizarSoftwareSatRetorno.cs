/*
 * Software-update result with the shared return fields, built only from a native pointer.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces
{
    public interface ISatAtualizarSoftwareSatRetorno : ISatRetornoDefault
    {
        ISatAtualizarSoftwareSatRetorno ComRetorno(IntPtr retorno);
    }
}
