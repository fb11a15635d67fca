/*
 * Groups an ECF's NumeroFabricacao with its Z-reduction data. The constructor creates the
 * DadoReducaoZ so the nested path is usable at once, and serialization writes it under a
 * DadosReducaoZ element.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.EnvioPafEcf.EnvioReducaoZ
{
    public class Ecf
    {
        #region Propriedades
        public string NumeroFabricacao { get; set; }

        [XmlElement("DadosReducaoZ")]
        public DadoReducaoZ DadoReducaoZ { get; set; }

        #endregion
        #region Contructor

        public Ecf()
        {
            DadoReducaoZ = new DadoReducaoZ();
        }

        #endregion
    }
}
