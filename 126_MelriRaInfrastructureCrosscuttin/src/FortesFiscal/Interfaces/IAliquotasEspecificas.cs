/*
 * Declares one read-only boolean flag, GeraAliquotasEspecificas, for implementing types to expose.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces
{
    public interface IAliquotasEspecificas
    {
        bool GeraAliquotasEspecificas { get; }
    }
}
