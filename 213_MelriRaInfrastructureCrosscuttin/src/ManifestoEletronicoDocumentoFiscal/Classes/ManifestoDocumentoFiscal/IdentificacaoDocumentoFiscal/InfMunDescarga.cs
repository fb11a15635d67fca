/*
 * Groups the documents tied to one unloading municipality: its code and name, lists of InfCTe and
 * InfNFe entries, and an InfMDFeTransp element. InfCTe comes from the transport-document namespace
 * imported above. Criar() starts from an empty instance, and each Com* setter assigns on that
 * instance and returns a new one from Build that carries the same field values.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.IdentificacaoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.IdentificacaoDocumentoFiscal
{
    public class InfMunDescarga
    {
        // Construtor sem parâmetros para o Builder
        private InfMunDescarga() { }

        // Construtor principal da Classe
        private InfMunDescarga(int cmundescarga, string xmundescarga, List<InfCTe> infcte, List<InfNFe> infnfe, InfMDFeTransp infmdfetransp)
        {
            cMunDescarga = cmundescarga;
            xMunDescarga = xmundescarga;
            InfCTe = infcte;
            InfNFe = infnfe;
            InfMDFeTransp = infmdfetransp;
        }

        [XmlElement(ElementName = "cMunDescarga")]
        public int cMunDescarga { get; set; }

        [XmlElement(ElementName = "xMunDescarga")]
        public string xMunDescarga { get; set; }

        /// <summary>
        /// XmlElement on a list writes each entry as its own infCTe element directly under this
        /// node, with no wrapper element; a null list writes nothing.
        /// </summary>
        [XmlElement(ElementName = "infCTe")]
        public List<InfCTe> InfCTe { get; set; }

        [XmlElement(ElementName = "infNFe")]
        public List<InfNFe> InfNFe { get; set; }

        [XmlElement(ElementName = "infMDFeTransp")]
        public InfMDFeTransp InfMDFeTransp { get; set; }

        // Constrói a própria Classe
        protected InfMunDescarga Build()
        {
            // Passes the list and object references through unchanged, so the copy and the
            // original share them: adding an item to InfNFe on one shows on the other.
            return new InfMunDescarga(cMunDescarga, xMunDescarga, InfCTe, InfNFe, InfMDFeTransp);
        }

        // Método para Criar o Builder da Classe
        public static InfMunDescarga Criar()
        {
            return new InfMunDescarga();
        }

        #region Métodos da Classe "Raiz" (Root)

        public InfMunDescarga ComcMunDescarga(int cmundescarga)
        {
            cMunDescarga = cmundescarga;
            return Build();
        }

        public InfMunDescarga ComxMunDescarga(string xmundescarga)
        {
            // Only the municipality name is trimmed; the code, the lists and InfMDFeTransp are
            // stored as given.
            xMunDescarga = HelperString.LimparEspacos(xmundescarga);
            return Build();
        }

        public InfMunDescarga ComInfCTe(List<InfCTe> infcte)
        {
            InfCTe = infcte;
            return Build();
        }

        public InfMunDescarga ComInfNFe(List<InfNFe> infnfe)
        {
            InfNFe = infnfe;
            return Build();
        }

        public InfMunDescarga ComInfMDFeTransp(InfMDFeTransp infmdfetransp)
        {
            InfMDFeTransp = infmdfetransp;
            return Build();
        }

        #endregion Métodos da Classe "Raiz" (Root)
    }
}
