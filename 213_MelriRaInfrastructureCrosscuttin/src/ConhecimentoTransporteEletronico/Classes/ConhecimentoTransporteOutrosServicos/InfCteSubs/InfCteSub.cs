/*
 * Carries the data for a substitute document: the key of the document being replaced, the key of
 * an annulment document and a TomaIcms block, each set by a chained Com method after Criar. Both
 * keys pass through HelperString.LimparEspacos before they are stored, and properties left null
 * are omitted from the XML by XmlSerializer.
 */
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.InfCteSubs
{
    public class InfCteSub
    {
        [XmlElement(ElementName = "chCte")] public string ChaveCte { get; set; }

        [XmlElement(ElementName = "refCteAnu")]
        public string ChaveCteAnulacao { get; set; }

        [XmlElement(ElementName = "TomaICMS")]
        public TomaIcms TomaIcms { get; set; }

        public static InfCteSub Criar()
        {
            return new InfCteSub();
        }

        public InfCteSub ComChaveCte(string chaveCte)
        {
            ChaveCte = HelperString.LimparEspacos(chaveCte);
            return this;
        }

        public InfCteSub ComChaveCteAnulacao(string chaveCteAnulacao)
        {
            ChaveCteAnulacao = HelperString.LimparEspacos(chaveCteAnulacao);
            return this;
        }

        public InfCteSub ComTomadorIcms(TomaIcms tomadorIcms)
        {
            TomaIcms = tomadorIcms;
            return this;
        }
    }
}
