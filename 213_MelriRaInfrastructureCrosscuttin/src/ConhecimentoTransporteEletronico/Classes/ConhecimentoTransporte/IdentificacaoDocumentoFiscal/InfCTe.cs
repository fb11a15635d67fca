/*
 * Describes one transport document in the manifest's unloading data: its key, the barcode segment,
 * the redelivery flag and the transport units. Each Com method first sets the field on the
 * instance it is called on and then returns a new instance built from all four fields. The
 * original object therefore changes as well, and the original and the copy share the same unit
 * list.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.IdentificacaoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.IdentificacaoDocumentoFiscal
{
    /// <summary>
    /// A transport document unloaded in a municipality of the manifest: its key and the transport
    /// units that carry it. Built like InfNFe of the manifest; each Com call returns a copy.
    /// </summary>
    public class InfCTe
    {
        private InfCTe(string chcte, string segcodbarra, string indreentrega, List<InfUnidTransp> infunidtransp)
        {
            chCTe = chcte;
            SegCodBarra = segcodbarra;
            IndReentrega = indreentrega;
            InfUnidTransp = infunidtransp;
        }

        private InfCTe() { }

        /// <summary>
        /// Copies the four current values into a new object. The list reference is passed on as it
        /// is and is not cloned.
        /// </summary>
        protected InfCTe Build()
        {
            return new InfCTe(chCTe, SegCodBarra, IndReentrega, InfUnidTransp);
        }

        [XmlElement(ElementName = "chCTe")]
        public string chCTe { get; set; }

        [XmlElement(ElementName = "SegCodBarra")]
        public string SegCodBarra { get; set; }

        [XmlElement(ElementName = "indReentrega")]
        public string IndReentrega { get; set; }

        [XmlElement(ElementName = "infUnidTransp")]
        public List<InfUnidTransp> InfUnidTransp { get; set; }

        public static InfCTe Criar()
        {
            return new InfCTe();
        }

        public InfCTe ComchCTe(string chcte)
        {
            // Spaces are cleaned before the key is stored, and the same applies to the other text
            // builders.
            chCTe = HelperString.LimparEspacos(chcte);
            return Build();
        }

        public InfCTe ComSegCodBarra(string segcodbarra)
        {
            SegCodBarra = HelperString.LimparEspacos(segcodbarra);
            return Build();
        }

        public InfCTe ComIndReentrega(string indreentrega)
        {
            IndReentrega = HelperString.LimparEspacos(indreentrega);
            return Build();
        }

        public InfCTe ComInfUnidTransp(List<InfUnidTransp> infunidtransp)
        {
            InfUnidTransp = infunidtransp;
            return Build();
        }
    }
}
