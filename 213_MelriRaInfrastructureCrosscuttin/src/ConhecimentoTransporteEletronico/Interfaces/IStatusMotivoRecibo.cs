/*
 * Adds the receipt number nRec to the status code and message.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Interfaces
{
    public interface IStatusMotivoRecibo : IStatusMotivo
    {
        string nRec { get; }
    }
}
