/*
 * Serializes to a Construtor element holding a Parametros array of Parametro items. The
 * one-argument constructor starts that list with a single parameter; Vfpe passes the validator key
 * this way.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.MFe
{
    public class Construtor
    {
        public Construtor() { }

        public Construtor(Parametro parametro)
        {
            Parametros = new List<Parametro> { parametro };
        }

        [XmlArray("Parametros")]
        [XmlArrayItem("Parametro", Type = typeof(Parametro))]
        public List<Parametro> Parametros { get; set; }
    }
}
