/*
 * Maps an XML document with root element Configuracao to installation settings. Each property
 * reads one element whose name differs from the property name, mostly by a Diretorio prefix.
 * Renaming a property therefore leaves the XML format unchanged, but changing an ElementName stops
 * existing files from filling that property.
 */
using System;
using System.Xml.Serialization;

namespace LordeTia.Infraestrutura.Models.Xmls
{
    /// <summary>
    /// XmlSerializer ignores Serializable; the XmlRoot and XmlElement attributes decide the
    /// mapping.
    /// </summary>
    [Serializable]
    [XmlRoot("Configuracao")]
    public class ParametrosInstalacao
    {
        #region Propriedades

        /// <summary>
        /// Element names are matched exactly, including case; a missing element leaves its string
        /// property null.
        /// </summary>
        [XmlElement(ElementName = "DiretorioServidor")]
        public string Servidor { get; set; }

        [XmlElement(ElementName = "DiretorioSistema")]
        public string Sistema { get; set; }

        [XmlElement(ElementName = "DiretorioTerminalConsulta")]
        public string TerminalConsulta { get; set; }

        [XmlElement(ElementName = "DiretorioMicroTerminal")]
        public string MicroTerminal { get; set; }

        [XmlElement(ElementName = "DiretorioSatService")]
        public string Sat { get; set; }

        [XmlElement(ElementName = "DiretorioPostoService")]
        public string PostoService { get; set; }

        [XmlElement(ElementName = "DiretorioEcf")]
        public string Ecf { get; set; }

        [XmlElement(ElementName = "DiretorioInstalador")]
        public string Instalador { get; set; }

        [XmlElement(ElementName = "DiretorioDesinstalador")]
        public string Desinstalador { get; set; }

        [XmlElement(ElementName = "DiretorioPreInstalador")]
        public string PreInstalador { get; set; }

        [XmlElement(ElementName = "DiretorioSincronizadorService")]
        public string Sincronizador { get; set; }

        [XmlElement(ElementName = "DiretorioCardapioService")]
        public string Cardapio { get; set; }

        [XmlElement(ElementName = "DiretorioMongoDB")]
        public string MongoDB { get; set; }

        [XmlElement(ElementName = "DiretorioDevExpress")]
        public string DevExpress { get; set; }

        [XmlElement(ElementName = "DiretorioTuesPechkin")]
        public string TuesPechkin { get; set; }

        [XmlElement(ElementName = "DiretorioNFSe")]
        public string NFSe { get; set; }

        [XmlElement(ElementName = "DiretorioMasterRemote")]
        public string MasterRemote { get; set; }

        /// <summary>
        /// The only integer setting. A missing element leaves it 0, while non-numeric text makes
        /// deserialization fail.
        /// </summary>
        [XmlElement(ElementName = "VersaoPaf")]
        public int VersaoPaf { get; set; }

        [XmlElement(ElementName = "DiretorioDestino")]
        public string Destino { get; set; }
        #endregion
    }
}
