/*
 * Wraps one seal number, serialized as nLacre, for the seal lists held by the road modal;
 * ComnLacre stores the value after HelperString.LimparEspacos on this instance and returns a new
 * copy from Build, so both the original and the returned object carry it.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.Modais.Rodoviarios
{
    /// <summary>
    /// Lacre
    /// </summary>
    public class LacRodo
    {
        private LacRodo()
        {

        }

        private LacRodo(string nlacre)
        {
            nLacre = nlacre;
        }

        protected LacRodo Build()
        {
            return new LacRodo(
                 nLacre
                 );
        }

        public static LacRodo Criar() => new LacRodo();
        /// <summary>
        /// Número do Lacre
        /// </summary>
        public LacRodo ComnLacre(string nlacre) => new Func<LacRodo>(() =>
        {
            nLacre = HelperString.LimparEspacos(nlacre);
            return Build();
        })();
        /// <summary>
        /// Número do Lacre
        /// </summary>
        [XmlElement(ElementName = "nLacre")]
        public string nLacre { get; set; }
    }
}
