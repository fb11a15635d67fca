/*
 * Log-extraction result adding the logs as one string, built only from a native pointer.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using static System.Int32;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces
{
    public interface ISatExtrairLogsRetorno : ISatRetornoDefault
    {
        string ArquivoLogs { get; }
        ISatExtrairLogsRetorno ComRetorno(IntPtr retorno);
    }
}
