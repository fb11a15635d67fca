/*
 * Activation result that adds a CSR file string to the shared return fields, built from a native
 * pointer or a string.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces
{
    public interface ISatAtivarSatRetorno : ISatRetornoDefault
    {
        string CsrArquivo { get; }
        ISatAtivarSatRetorno ComRetorno(System.IntPtr retorno);
        ISatAtivarSatRetorno ComRetorno(string retorno);
    }
}
