/*
 * Holds the delivery address group and cleans each text field as it is assigned. Street,
 * complement, district and city are cut to 60 characters and then stripped of special characters
 * and accents. The number is only cut. Fields start as empty strings, except the complement, whose
 * string twin turns empty into null so that optional element is left out.
 */
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.G01
{
    public class Entrega
    {
        private string _xLgr = string.Empty;
        [XmlElement(ElementName = "xLgr")]
        public string xLgr
        {
            get
            {
                return _xLgr;
            }
            set
            {
                // Cutting happens before cleaning, so characters later removed still count toward
                // the 60.
                _xLgr = HelperString.RemoverAcentos(HelperString.RemoverCaracteresEspeciaisParaNfe(HelperString
                        .CopiarTexto(value, 0, 60, true)));
            }
        }

        private string _nro = string.Empty;
        [XmlElement(ElementName = "nro")]
        public string nro
        {
            get
            {
                return _nro;
            }
            set
            {
                // Only cut to 60, with none of the character cleaning the other fields get.
                _nro = HelperString.CopiarTexto(value, 0, 60, true);
            }
        }

        [XmlIgnore]
        public string xCpl { get; set; }

        [XmlElement(ElementName = "xCpl")]
        public string stringxCpl
        {
            get
            {
                // Null and empty both yield null, so no xCpl element is written.
                if (!string.IsNullOrEmpty(xCpl))
                {
                    return xCpl;
                }

                return null;
            }
            set
            {
                xCpl = HelperString.RemoverAcentos(HelperString.RemoverCaracteresEspeciaisParaNfe(HelperString
                        .CopiarTexto(value, 0, 60, true)));
            }
        }

        private string _xBairro = string.Empty;
        [XmlElement(ElementName = "xBairro")]
        public string xBairro
        {
            get
            {
                return _xBairro;
            }
            set
            {
                _xBairro = HelperString.RemoverAcentos(HelperString.RemoverCaracteresEspeciaisParaNfe(HelperString
                        .CopiarTexto(value, 0, 60, true)));
            }
        }

        private string _xMun = string.Empty;
        [XmlElement(ElementName = "xMun")]
        public string xMun
        {
            get
            {
                return _xMun;
            }
            set
            {
                _xMun = HelperString.RemoverAcentos(HelperString.RemoverCaracteresEspeciaisParaNfe(HelperString
                        .CopiarTexto(value, 0, 60, true)));
            }
        }

        [XmlElement(ElementName = "UF")]
        public string UF { get; set; } = string.Empty;
    }
}
