/*
 * Holds one route state, UFPer, as an XML element. ComUFPer cleans the value with LimparEspacos,
 * stores it on this instance and returns a fresh copy from Build.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.Identificacao
{
    public class InfPercurso
    {
        
        private InfPercurso(string ufper)
        {
            UFPer = ufper;
        }

        protected InfPercurso Build()
            => new InfPercurso(UFPer);

        [XmlElement(ElementName = "UFPer")] public string UFPer { get; set; }

        private InfPercurso()
        {
        }

        public static InfPercurso Criar()
            => new InfPercurso();

        public InfPercurso ComUFPer(string ufper)
        {
            this.UFPer = ufper.LimparEspacos();
            return Build();
        }

    }
}
