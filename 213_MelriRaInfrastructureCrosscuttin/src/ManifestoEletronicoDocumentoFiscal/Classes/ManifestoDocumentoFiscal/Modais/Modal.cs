namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.Modais
{
    /// <summary>
    /// Informações do Modal
    /// </summary>
    public abstract class Modal
    {
    }
}
