/*
 * Status-query result bundling an ISatStatus snapshot and an in-operation flag, built from a
 * native pointer or a response string.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces
{
    public interface ISatStatusOperacionalRetorno : ISatRetornoDefault
    {
        ISatStatus StatusSat { get; }
        ISatStatusOperacionalRetorno ComRetorno(IntPtr retorno);
        ISatStatusOperacionalRetorno ComRetorno(string retorno);
        bool EmOperacao { get; }
    }
}
