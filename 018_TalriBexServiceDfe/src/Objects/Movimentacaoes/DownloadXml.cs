using TalriBex.Framework.Helpers;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.G50;

namespace TalriBex.ServiceDfe.Objects.Movimentacaoes
{
    /// <summary>
    /// Holds the document of a person allowed to download the XML.
    /// </summary>
    public class DownloadXml
    {
        /// <summary>
        /// Construtor <see cref="DownloadXml"/> class
        /// </summary>
        /// <param name="autXml">Grupo: Pessoas Autorizadas para o download do XML.</param>
        public DownloadXml(AutXml autXml)
        {
            // CNPJ takes precedence; CPF is used only when CNPJ is null or empty.
            this.Documento = autXml.CNPJ.IsNotNullOrEmpty() ? autXml.CNPJ : autXml.CPF;
        }

        /// <summary>
        /// Gets and private sets Documento
        /// </summary>
        public string Documento { get; private set; }
    }
}
