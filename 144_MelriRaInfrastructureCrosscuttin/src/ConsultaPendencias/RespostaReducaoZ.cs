/*
 * Holds the ECF entries of a ReducoesZ section; each list item serializes as a repeated Ecf
 * element, and the constructor starts the list empty.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.EnvioPafEcf.ConsultaPendencias
{
    public class RespostaReducaoZ
    {
        #region Constructors

        public RespostaReducaoZ()
        {
            RespostasEcf = new List<RespostaEcf>();
        }
        #endregion

        #region Properties

        [XmlElement("Ecf")]
        public List<RespostaEcf> RespostasEcf { get; set; }
        #endregion
    }
}
