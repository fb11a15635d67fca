/*
 * One entry of the infNFe list in InfMunDescarga, holding a chNFe key, SegCodBarra, indReentrega
 * and repeated infUnidTransp and peri elements. Each Com* setter stores on the current instance
 * and returns a copy made by Build.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.IdentificacaoDocumentoFiscal

{
    public class InfNFe
    {
        /// <summary>
        /// Takes every field, including both list references, so a copy shares its lists with the
        /// instance it came from.
        /// </summary>
        private InfNFe(string chnfe, string segcodbarra, string indreentrega, List<InfUnidTransp> infunidtransp, 
            List<Peri> peri)
        {
            chNFe = chnfe;
            SegCodBarra = segcodbarra;
            IndReentrega = indreentrega;
            InfUnidTransp = infunidtransp;
            Peri = peri;
        }

        protected InfNFe Build()
        {
            return new InfNFe(chNFe, SegCodBarra, IndReentrega,InfUnidTransp, Peri);
        }

        [XmlElement(ElementName = "chNFe")]
        public string chNFe { get; set; }

        [XmlElement(ElementName = "SegCodBarra")]
        public string SegCodBarra { get; set; }

        [XmlElement(ElementName = "indReentrega")]
        public string IndReentrega { get; set; }

        /// <summary>
        /// Each unit in this list becomes a separate infUnidTransp element, which in turn nests its
        /// own LacUnidTransp and InfUnidCarga lists.
        /// </summary>
        [XmlElement(ElementName = "infUnidTransp")]
        public List<InfUnidTransp> InfUnidTransp { get; set; }

        [XmlElement(ElementName = "peri")]
        public List<Peri> Peri { get; set; }

        // Construtor sem parâmetros para o Builder
        private InfNFe() { }

        // Método para Criar o Builder da Classe
        public static InfNFe Criar()
        {
            return new InfNFe();
        }

        #region Métodos da Classe "Raiz" (Root)

        public InfNFe ComchNFe(string chnfe)
        {
            chNFe = HelperString.LimparEspacos(chnfe);
            return Build();
        }

        public InfNFe ComSegCodBarra(string segcodbarra)
        {
            SegCodBarra = HelperString.LimparEspacos(segcodbarra);
            return Build();
        }

        /// <summary>
        /// indReentrega is kept as text, trimmed like the other string fields, and written only
        /// when it is not null.
        /// </summary>
        public InfNFe ComIndReentrega(string indreentrega)
        {
            IndReentrega = HelperString.LimparEspacos(indreentrega);
            return Build();
        }

        public InfNFe ComInfUnidTransp(List<InfUnidTransp> infunidtransp)
        {
            InfUnidTransp = infunidtransp;
            return Build();
        }

        /// <summary>
        /// Replaces any earlier list instead of appending to it.
        /// </summary>
        public InfNFe ComPeri(List<Peri> peri)
        {
            Peri = peri;
            return Build();
        }

        #endregion Métodos da Classe "Raiz" (Root)
    }
}
