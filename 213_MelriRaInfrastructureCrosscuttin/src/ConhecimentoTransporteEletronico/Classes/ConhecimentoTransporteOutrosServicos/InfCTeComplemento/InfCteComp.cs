/*
 * Carries the key of the complemented CT-e as chCTe. ComChaveCTe passes the input through
 * HelperString.LimparEspacos before storing it.
 */
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.InfCTeComplemento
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
