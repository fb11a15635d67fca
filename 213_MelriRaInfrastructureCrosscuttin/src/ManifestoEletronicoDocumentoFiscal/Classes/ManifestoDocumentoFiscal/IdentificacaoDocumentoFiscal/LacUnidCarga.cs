using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.IdentificacaoDocumentoFiscal
{
    /// <summary>
    /// A seal number of a cargo unit.
    /// </summary>
    public class LacUnidCarga
    {
        // Construtor principal da Classe
        private LacUnidCarga(string nlacre)
        {
            nLacre = nlacre;
        }
        
        // Constrói a própria Classe
        protected LacUnidCarga Build()
        {
            return new LacUnidCarga(nLacre);
        }

        [XmlElement(ElementName = "nLacre")]
        public string nLacre { get; set; }

        // Construtor sem parâmetros para o Builder
        private LacUnidCarga() {}

        // Método para Criar o Builder da Classe
        public static LacUnidCarga Criar()
        {
            return new LacUnidCarga();
        }

        #region Métodos da Classe "Raiz" (Root)

        /// <summary>
        /// The seal number is cleaned of spaces and a new instance is returned.
        /// </summary>
        public LacUnidCarga ComnLacre(string nlacre)
        {
            nLacre = HelperString.LimparEspacos(nlacre);
            return Build();
        }
        #endregion Métodos da Classe "Raiz" (Root)
    }
}
