namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.MFe.Interfaces
{
    /// <summary>
    /// Fiscal answer that ties a validated payment to the fiscal document.
    /// </summary>
    public interface IVfpeRespostaFiscalParametro
    {
        string IdFila { get; }
        string ChaveAcesso { get; }
        string Nsu { get; }
        string NumeroDeAprovacao { get; }
        string Bandeira { get; }
        string Adquirinte { get; }
        string Cnpj { get; set; }
        string ImpressaoFiscal { get; }
        string NumeroDocumento { get; }
    }
}
