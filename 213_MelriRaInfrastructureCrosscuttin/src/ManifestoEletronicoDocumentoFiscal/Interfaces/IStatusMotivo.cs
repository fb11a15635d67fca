/*
 * Read-only pair of numeric status code cStat and reason text xMotivo.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Interfaces
{
    public interface IStatusMotivo
    {
        int cStat { get; }
        string xMotivo { get; }
    }
}
