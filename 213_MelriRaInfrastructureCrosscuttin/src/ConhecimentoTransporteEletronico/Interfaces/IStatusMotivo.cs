/*
 * Exposes a read-only numeric status code cStat and its message xMotivo.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Interfaces
{
    public interface IStatusMotivo
    {
        int cStat { get; }

        string xMotivo { get; }
    }
}
