namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.MFe.Interfaces
{
    /// <summary>
    /// Reply of the validator to a payment: the id it gave the payment.
    /// </summary>
    public interface IVfpeEnviarPagamentoRetorno : IIntegradorFiscalRetornoVfpe
    {
        string IdPagamento { get; }
    }
}
