using System;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces
{
    /// <summary>
    /// Reply to a lookup of an earlier session.
    /// </summary>
    public interface ISatConsultarNumeroSessaoRetorno : ISatRetornoDefault
    {
        ISatConsultarNumeroSessaoRetorno ComRetorno(string[] retorno);
        ISatConsultarNumeroSessaoRetorno ComRetorno(IntPtr retorno);
    }
}
