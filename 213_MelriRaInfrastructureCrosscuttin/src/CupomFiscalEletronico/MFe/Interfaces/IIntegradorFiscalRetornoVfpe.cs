namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.MFe.Interfaces
{
    /// <summary>
    /// Reply of the fiscal integrator to a payment (VFP-e) request: its code and message.
    /// </summary>
    public interface IIntegradorFiscalRetornoVfpe
    {
        string Codigo { get; }
        string Mensagem { get; }
        void ValidarRetorno();
    }
}
