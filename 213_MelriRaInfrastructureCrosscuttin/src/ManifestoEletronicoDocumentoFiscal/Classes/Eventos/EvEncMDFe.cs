/*
 * Payload written as evEncMDFe, holding a protocol number, a date and two integer codes. The
 * DateTime property is kept out of XML and is exposed through stringDtEnc, which formats the value
 * on write and parses it on read. As in the sibling event classes, each Com* setter changes this
 * instance and returns a copy made by Build, and the copy's chained constructor sets descEvento
 * again.
 */
using System;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.Eventos
{
    [Serializable]
    [XmlRoot(Namespace = "http://www.portalfiscal.inf.br/mdfe", ElementName = "evEncMDFe")]
    public class EvEncMDFe : EventoContainer
    {
        public EvEncMDFe()
        {
            descEvento = "Encerramento";
        }

        private EvEncMDFe(string nprot, DateTime dhenc, int cuf, int cmun) : this()
        {
            nProt = nprot;
            dtEnc = dhenc;
            cUF = cuf;
            cMun = cmun;
        }

        protected EvEncMDFe Build()
        {
            return new EvEncMDFe(nProt, dtEnc, cUF, cMun);
        }

        [XmlElement(ElementName = "nProt")]
        public string nProt { get; set; }

        [XmlIgnore]
        public DateTime dtEnc { get; set; }

        /// <summary>
        /// Writes only the date part, as a four-digit year, month and day joined by hyphens.
        /// DateTime.MinValue, the default when ComdtEnc was never called, returns null, so the
        /// dtEnc element is left out. Reading hands the text to FormatoDataHora.FormatarData with
        /// '-' as the separator.
        /// </summary>
        [XmlElement(ElementName = "dtEnc")]
        public string stringDtEnc
        {
            get
            {
                if (dtEnc != DateTime.MinValue)
                    return string.Format("{0:yyyy-MM-dd}", dtEnc);
                
                    return null;
            }
            set { dtEnc = FormatoDataHora.FormatarData(value, '-'); }
        }

        [XmlElement(ElementName = "cUF")]
        public int cUF { get; set; }

        [XmlElement(ElementName = "cMun")]
        public int cMun { get; set; }
        
        // Método para Criar o Builder da Classe
        public static EvEncMDFe Criar()
        {
            return new EvEncMDFe();
        }

        #region Métodos da Classe "Raiz" (Root)

        public EvEncMDFe ComnProt(string nprot)
        {
            nProt = HelperString.LimparEspacos(nprot);
            return Build();
        }

        public EvEncMDFe ComdtEnc(DateTime dhenc)
        {
            dtEnc = dhenc;
            return Build();
        }

        public EvEncMDFe ComcUF(int cuf)
        {
            cUF = cuf;
            return Build();
        }

        public EvEncMDFe ComcMun(int cmun)
        {
            cMun = cmun;
            return Build();
        }

        #endregion Métodos da Classe "Raiz" (Root)
    }
}
