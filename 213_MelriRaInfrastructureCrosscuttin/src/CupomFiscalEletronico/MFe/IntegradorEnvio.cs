/*
 * Root Integrador request document, filled through setters that must run in order. Set the
 * identifier and component first, then the method, then the constructor and parameters.
 * SetarMetodo dereferences Componente, and SetarConstrutor and AdicionarParametros dereference
 * Componente.Metodo, so calling them earlier throws NullReferenceException.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.MFe
{
    [XmlRoot(ElementName = "Integrador")]
    [System.Serializable]
    public class IntegradorEnvio
    {
        [XmlElement("Identificador")]
        public Identificador Identificador { get; set; }

        [XmlElement("Componente")]
        public Componente Componente { get; set; }

        public void SetarIdentificador(int numeroCaixa)
        {
            Identificador = new Identificador { Valor = numeroCaixa };
        }

        public void SetarComponente(Componente componente)
        {
            Componente = componente;
        }

        public void SetarMetodo(Metodo metodo)
        {
            Componente.Metodo = metodo;
        }

        public void SetarConstrutor(Construtor construtor)
        {
            Componente.Metodo.Construtor = construtor;
        }

        /// <summary>
        /// Copies the sequence into a new list, so later changes to the caller's collection do not
        /// reach the request.
        /// </summary>
        public void AdicionarParametros(IEnumerable<Parametro> parametros)
            => Componente.Metodo.Parametros = new List<Parametro>(parametros);
    }
}
