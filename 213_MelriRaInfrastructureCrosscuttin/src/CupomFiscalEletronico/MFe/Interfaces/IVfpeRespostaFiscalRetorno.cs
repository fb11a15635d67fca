namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.MFe.Interfaces
{
    /// <summary>
    /// Reply of the validator to a fiscal answer: the id it gave the answer.
    /// </summary>
    public interface IVfpeRespostaFiscalRetorno : IIntegradorFiscalRetornoVfpe
    {
        string IdRespostaFiscal { get; }
    }
}
