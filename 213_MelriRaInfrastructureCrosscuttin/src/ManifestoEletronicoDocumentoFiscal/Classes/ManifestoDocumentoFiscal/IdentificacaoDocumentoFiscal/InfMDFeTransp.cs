/*
 * Describes a referenced manifest for transport by its chMDFe key, with a re-delivery indicator,
 * transport units and peri entries, each mapped to an XML element. Com methods set a value on this
 * instance and return a copy made by Build. Strings are cleaned with LimparEspacos, while the two
 * lists are kept by reference and shared between copies.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.IdentificacaoDocumentoFiscal
{
    public class InfMDFeTransp
    {
        private InfMDFeTransp(string chmdfe, string indreentrega, List<InfUnidTransp> infunidtransp, List<Peri> peri)
        {
            chMDFe = chmdfe;
            IndReentrega = indreentrega;
            InfUnidTransp = infunidtransp;
            Peri = peri;
        }

        protected InfMDFeTransp Build()
            => new InfMDFeTransp(chMDFe, IndReentrega, InfUnidTransp, Peri);

        [XmlElement(ElementName = "chMDFe")] public string chMDFe { get; set; }

        [XmlElement(ElementName = "indReentrega")] public string IndReentrega { get; set; }

        [XmlElement(ElementName = "infUnidTransp")] public List<InfUnidTransp> InfUnidTransp { get; set; }

        [XmlElement(ElementName = "peri")] public List<Peri> Peri { get; set; }

        private InfMDFeTransp()
        {
        }
        public static InfMDFeTransp Criar()
            => new InfMDFeTransp();

        public InfMDFeTransp ComchMDFe(string chmdfe)
        {
            this.chMDFe = chmdfe.LimparEspacos();
            return Build();
        }

        public InfMDFeTransp ComIndReentrega(string indreentrega)
        {
            this.IndReentrega = indreentrega.LimparEspacos();
            return Build();
        }

        /// <summary>
        /// The list gets no cleaning or null check; a null list writes no infUnidTransp elements.
        /// </summary>
        public InfMDFeTransp ComInfUnidTransp(List<InfUnidTransp> infunidtransp)
        {
            InfUnidTransp = infunidtransp;
            return Build();
        }

        public InfMDFeTransp ComPeri(List<Peri> peri)
        {
            this.Peri = peri;
            return Build();
        }
    }
}
