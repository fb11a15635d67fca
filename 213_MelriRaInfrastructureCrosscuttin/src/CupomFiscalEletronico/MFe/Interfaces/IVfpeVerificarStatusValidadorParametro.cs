namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.MFe.Interfaces
{
    /// <summary>
    /// Query of the payment validator about a queued payment.
    /// </summary>
    public interface IVfpeVerificarStatusValidadorParametro
    {
        string IdFila { get; }
        string Cnpj { get; set; }
    }
}
