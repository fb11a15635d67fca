/*
 * Payload whose descEvento is "Inclusao Condutor", written as evIncCondutorMDFe with one nested
 * Condutor. Copies made by Build take the same Condutor reference, so a change made through either
 * object shows in both.
 */
using System;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.Eventos
{
    [Serializable]
    [XmlRoot(Namespace = "http://www.portalfiscal.inf.br/mdfe", ElementName = "evIncCondutorMDFe")]
    public class EvIncCondutorMDFe : EventoContainer
    {
        public EvIncCondutorMDFe()
        {
            descEvento = "Inclusao Condutor";
        }

        private EvIncCondutorMDFe(Condutor condutor) : this()
        {
            Condutor = condutor;
        }

        protected EvIncCondutorMDFe Build()
        {
            return new EvIncCondutorMDFe(Condutor);
        }

        /// <summary>
        /// Inside this payload the Condutor is written as a condutor element; the XmlRoot name on
        /// Condutor applies only when that class is serialized on its own.
        /// </summary>
        [XmlElement(ElementName = "condutor")]
        public Condutor Condutor { get; set; }
        // Método para Criar o Builder da Classe
        public static EvIncCondutorMDFe Criar()
        {
            return new EvIncCondutorMDFe();
        }

        #region Métodos da Classe "Raiz" (Root)

        public EvIncCondutorMDFe ComCondutor(Condutor condutor)
        {
            Condutor = condutor;
            return Build();
        }

        #endregion Métodos da Classe "Raiz" (Root)
    }
}
