/*
 * Two XML-serialized classes with the same shape each hold a place as a CEP plus a latitude and
 * longitude, written as the elements CEP, latitude and longitude. Each one starts empty from
 * Criar. Every Com* call writes the value, passed through HelperString.LimparEspacos, into the
 * instance it is called on, and then returns a fresh copy made by Build.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.ProdutoPredominante
{
    public class InfLocalCarrega
    {
        /// <summary>
        /// Backs Cep. The Com* path stores it after HelperString.LimparEspacos, while the Cep
        /// setter stores the value as given.
        /// </summary>
        private string _cep;

        private InfLocalCarrega()
        {
        }

        /// <summary>
        /// Only Build calls this, to copy the three values into a new instance.
        /// </summary>
        private InfLocalCarrega(string cep, string latitude, string longitude)
        {
            _cep = cep;
            Latitude = latitude;
            Longitude = longitude;
        }
        [XmlElement(ElementName = "CEP")]
        public string Cep
        {
            get
            {
                // An empty or null CEP reads back as null, so XmlSerializer leaves the CEP element
                // out instead of writing an empty one. Latitude and Longitude have no such rule.
                if (!string.IsNullOrEmpty(_cep))
                    return _cep;
                else
                    return null;
            }
            set
            {
                _cep = value;
            }
        }
        [XmlElement(ElementName = "latitude")]
        public string Latitude { get; set; }
        [XmlElement(ElementName = "longitude")]
        public string Longitude { get; set; }

        /// <summary>
        /// Copies the current three strings into a new object, so the returned instance and this
        /// one change independently afterwards.
        /// </summary>
        protected InfLocalCarrega Build()
        {
            return new InfLocalCarrega(_cep, Latitude, Longitude);
        }

        public static InfLocalCarrega Criar()
        {
            return new InfLocalCarrega();
        }

        /// <summary>
        /// Example: with var a = Criar(); var b = a.ComCep(x).ComLatitude(y); b has both values but
        /// a has only the CEP, because ComLatitude ran on the copy returned by ComCep.
        /// </summary>
        public InfLocalCarrega ComCep(string cep)
        {
            _cep = HelperString.LimparEspacos(cep);
            return Build();
        }

        public InfLocalCarrega ComLatitude(string latitude)
        {
            Latitude = HelperString.LimparEspacos(latitude);
            return Build();
        }

        public InfLocalCarrega ComLongitude(string longitude)
        {
            Longitude = HelperString.LimparEspacos(longitude);
            return Build();
        }
    }

    /// <summary>
    /// Same layout and same copy-on-each-call behaviour as InfLocalCarrega, so a change to one
    /// class usually needs the same change in the other.
    /// </summary>
    public class InfLocalDescarrega
    {
        private string _cep;
        private InfLocalDescarrega()
        {
        }

        private InfLocalDescarrega(string cep, string latitude, string longitude)
        {
            _cep = cep;
            Latitude = latitude;
            Longitude = longitude;
        }
        [XmlElement(ElementName = "CEP")]
        public string Cep
        {
            get
            {
                // As in InfLocalCarrega, an empty CEP becomes null so that the CEP element is
                // omitted.
                if (!string.IsNullOrEmpty(_cep))
                    return _cep;
                else
                    return null;
            }
            set
            {
                _cep = value;
            }
        }
        [XmlElement(ElementName = "latitude")]
        public string Latitude { get; set; }
        [XmlElement(ElementName = "longitude")]
        public string Longitude { get; set; }

        protected InfLocalDescarrega Build()
        {
            return new InfLocalDescarrega(_cep, Latitude, Longitude);
        }

        public static InfLocalDescarrega Criar()
        {
            return new InfLocalDescarrega();
        }

        public InfLocalDescarrega ComCep(string cep)
        {
            _cep = HelperString.LimparEspacos(cep);
            return Build();
        }

        public InfLocalDescarrega ComLatitude(string latitude)
        {
            Latitude = HelperString.LimparEspacos(latitude);
            return Build();
        }

        public InfLocalDescarrega ComLongitude(string longitude)
        {
            Longitude = HelperString.LimparEspacos(longitude);
            return Build();
        }
    }
}
