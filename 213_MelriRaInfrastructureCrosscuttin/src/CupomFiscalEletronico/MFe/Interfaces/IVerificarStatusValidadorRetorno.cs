namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.MFe.Interfaces
{
    /// <summary>
    /// Reply of the validator to a status query.
    /// </summary>
    public interface IVerificarStatusValidadorRetorno : IIntegradorFiscalRetornoVfpe
    {
    }
}
