/*
 * Four read-only string values exposed as test data, including manufacturer and issuer CNPJs.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces
{
    public interface ISatDadosTeste
    {
        string SignAc { get; }
        string CnpjFabricante { get; }
        string CnpjEmitente { get; }
        string IeEmitente { get; }
    }
}
