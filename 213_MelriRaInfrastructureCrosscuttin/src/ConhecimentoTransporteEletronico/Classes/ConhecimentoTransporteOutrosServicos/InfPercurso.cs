/*
 * One state on the route, written as a UFPer element; Ide.infPercurso holds a list of these, one
 * element per item, and ComUfPercurso stores the text after HelperString.LimparEspacos.
 */
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos
{
    public class InfPercurso
    {
        [XmlElement(ElementName = "UFPer")] public string UFPer { get; set; }

        public static InfPercurso Criar()
        {
            return new InfPercurso();
        }

        public InfPercurso ComUfPercurso(string ufPercurso)
        {
            UFPer = HelperString.LimparEspacos(ufPercurso);
            return this;
        }
    }
}
