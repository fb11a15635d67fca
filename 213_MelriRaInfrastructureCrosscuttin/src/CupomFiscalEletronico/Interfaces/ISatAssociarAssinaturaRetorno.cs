/*
 * Result of a signature association, holding the shared return fields and built fluently from
 * either a native pointer or a response string.
 */
using System;
using System.ServiceModel;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using static System.Int32;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces
{
    public interface ISatAssociarAssinaturaRetorno : ISatRetornoDefault
    {
        ISatAssociarAssinaturaRetorno ComRetorno(IntPtr retorno);
        ISatAssociarAssinaturaRetorno ComRetorno(string retorno);
    }
}
