/*
 * Serializes to a component node whose Nome attribute names the target, with one Metodo element
 * below it that describes the call to make on that component.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.MFe
{
    public class Componente
    {
        public Componente() { }

        public Componente(string nome)
        {
            Nome = nome;
        }

        [XmlAttribute(AttributeName = "Nome")]
        public string Nome { get; set; }

        [XmlElement("Metodo")]
        public Metodo Metodo { get; set; }
    }
}
