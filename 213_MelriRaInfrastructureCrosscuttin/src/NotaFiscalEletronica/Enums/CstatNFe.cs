namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Enums
{
    /// <summary>
    /// Status codes (cStat) of an NF-e protocol that the batch processing acts on.
    /// </summary>
    public enum CstatNFe
    {
        AutorizadoUsoDaNFe = 100,
        LoteProcessado = 104,
        NfeUsoDenegado = 110,
        NfeJaCadastrada = 204,
        InscricaoEmitenteNFeDenegado = 301,
        InscricaoDestinatarioNFeDenegado = 302
    }
}
