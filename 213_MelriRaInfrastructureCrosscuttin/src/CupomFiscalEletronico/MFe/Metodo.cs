/*
 * Serializes to a Metodo element: a Nome attribute, an optional Construtor with constructor
 * arguments, and a Parametros list of call arguments. GerarArquivo writes no file when this list
 * is missing or empty.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.MFe
{
    public class Metodo
    {
        public Metodo() { }

        public Metodo(string nome)
        {
            Nome = nome;
        }

        [XmlAttribute(AttributeName = "Nome")]
        public string Nome { get; set; }

        [XmlElement("Construtor")]
        public Construtor Construtor { get; set; }

        [XmlArray("Parametros")]
        [XmlArrayItem("Parametro", Type = typeof(Parametro))]
        public List<Parametro> Parametros { get; set; }
    }
}
