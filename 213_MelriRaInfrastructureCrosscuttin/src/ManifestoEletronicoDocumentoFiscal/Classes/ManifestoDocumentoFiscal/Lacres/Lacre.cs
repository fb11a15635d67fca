/*
 * Holds one seal number, nLacre, as an XML element. ComnLacre passes it through
 * HelperString.LimparEspacos, stores it and returns a copy from Build.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.Lacres
{
    public class Lacre
    {
        
        private Lacre(string nlacre)
        {
            nLacre = nlacre;
        }

        protected Lacre Build()
            => new Lacre(nLacre);

        [XmlElement(ElementName = "nLacre")] public string nLacre { get; set; }

        private Lacre()
        {
        }
        public static Lacre Criar()
            => new Lacre();

        public Lacre ComnLacre(string nlacre)
        {
            this.nLacre = HelperString.LimparEspacos(nlacre);
            return Build();
        }

    }
}
