/*
 * Adds the protocol number nProt to the status code and message.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Interfaces
{
    public interface IStatusMotivoProtocolo : IStatusMotivo
    {
        string nProt { get; }
    }
}
