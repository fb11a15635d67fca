/*
 * Holds billing data: an optional invoice (fat) and its instalments. Each Dup item is written as
 * its own dup element with no wrapper, and a null list writes none.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.InfCTeNormal.Cobrancas
{
    [Serializable]
    public class Cobr 
    {
        [XmlElement(ElementName = "fat")]
        public Fat Fat { get; set; }

        [XmlElement(ElementName = "dup")]
        public List<Dup> Dup { get; set; }
    }
}
