namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces
{
    /// <summary>
    /// Request to unblock the device for sales. Only the session number is sent; the activation code comes from the device.
    /// </summary>
    public interface ISatDesbloquearSat : ISatNumeroSessao
    {
    }
}
