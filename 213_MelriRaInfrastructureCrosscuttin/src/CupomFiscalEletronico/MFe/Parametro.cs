using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.MFe
{
    /// <summary>
    /// One named value of a request to the fiscal integrator, written as Nome and Valor elements.
    /// </summary>
    public class Parametro
    {
        public Parametro() { }

        public Parametro(string nome, object valor)
        {
            Nome = nome;
            Valor = valor;
        }

        [XmlElement("Nome")]
        public string Nome { get; set; }

        [XmlElement("Valor")]
        public object Valor { get; set; }
    }
}
