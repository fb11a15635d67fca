/*
 * Holds the key of the document being complemented, written as chCTe. ComChaveCTe runs the key
 * through HelperString.LimparEspacos before storing it.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.InfCTeComplemento 
{
    public class InfCteComp
    {
        [XmlElement(ElementName = "chCTe")]
        public string ChaveCTe { get; set; }

        public static InfCteComp Criar()
        {
            return new InfCteComp();
        }

        public InfCteComp ComChaveCTe(string chaveCTe)
        {
            ChaveCTe = HelperString.LimparEspacos(chaveCTe);
            return this;
        }
    }
}
