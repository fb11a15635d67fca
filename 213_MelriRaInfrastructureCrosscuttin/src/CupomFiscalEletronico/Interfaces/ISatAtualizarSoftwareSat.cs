namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces
{
    /// <summary>
    /// Request to update the software stored in the device. Only the session number is sent; the activation code comes from the device.
    /// </summary>
    public interface ISatAtualizarSoftwareSat : ISatNumeroSessao
    {
    }
}
