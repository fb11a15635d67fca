namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces
{
    /// <summary>
    /// Request to extract the device's logs. Only the session number is sent; the activation code comes from the device.
    /// </summary>
    public interface ISatExtrairLogs : ISatNumeroSessao
    {
    }
}
