namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces
{
    /// <summary>
    /// Request of the device's operational status. Only the session number is sent; the activation code comes from the device.
    /// </summary>
    public interface ISatStatusOperacional : ISatNumeroSessao
    {
    }
}
