/*
 * Code-change result, built from a native pointer or, unlike the other results, from a string
 * array.
 */
using System;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces
{
    public interface ISatTrocarCodigoDeAtivacaoRetorno : ISatRetornoDefault
    {
        ISatTrocarCodigoDeAtivacaoRetorno ComRetorno(string[] retorno);
        ISatTrocarCodigoDeAtivacaoRetorno ComRetorno(IntPtr retorno);
    }
}
