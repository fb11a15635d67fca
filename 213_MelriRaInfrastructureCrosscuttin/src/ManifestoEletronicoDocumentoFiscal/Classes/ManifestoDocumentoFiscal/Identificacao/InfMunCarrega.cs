/*
 * Represents one loading-municipality entry, with the cMunCarrega code and the xMunCarrega name
 * serialized as XML elements. It is filled through a Criar-then-Com chain in which each Com sets a
 * value on this instance and returns a new copy from Build.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.Identificacao
{
    public class InfMunCarrega
    {
        
        private InfMunCarrega(int cmuncarrega, string xmuncarrega)
        {
            cMunCarrega = cmuncarrega;
            xMunCarrega = xmuncarrega;
        }

        protected InfMunCarrega Build()
            => new InfMunCarrega(cMunCarrega, xMunCarrega);

        [XmlElement(ElementName = "cMunCarrega")]
        public int cMunCarrega { get; set; }

        [XmlElement(ElementName = "xMunCarrega")]
        public string xMunCarrega { get; set; }

        private InfMunCarrega()
        {
        }
        public static InfMunCarrega Criar()
            => new InfMunCarrega();

        public InfMunCarrega ComcMunCarrega(int cmuncarrega)
        {
            this.cMunCarrega = cmuncarrega;
            return Build();
        }

        public InfMunCarrega ComxMunCarrega(string xmuncarrega)
        {
            // The name passes through LimparEspacos; the code is stored unchanged.
            this.xMunCarrega = xmuncarrega.LimparEspacos();
            return Build();
        }

    }
}
