/*
 * End-to-end test result with a timestamp, document number and access key beside the shared
 * fields, built only from a native pointer.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using static System.DateTime;
using static System.Int32;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces
{
    public interface ISatTesteFimAFimRetorno :ISatRetornoDefault
    {
        DateTime DataHora { get; }
        string NumeroDocumentoFiscal { get; }
        string ChaveAcessoCFeSat { get;  }
        ISatTesteFimAFimRetorno ComRetorno(IntPtr retorno);
    }
}
