using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.IdentificacaoDocumentoFiscal
{
    /// <summary>
    /// A seal number of a transport unit.
    /// </summary>
    public class LacUnidTransp
    {
        // Construtor principal da Classe
        private LacUnidTransp(string nlacre)
        {
            nLacre = nlacre;
        }

        // Constrói a própria Classe
        protected LacUnidTransp Build()
        {
            return new LacUnidTransp(nLacre);
        }

        [XmlElement(ElementName = "nLacre")]
        public string nLacre { get; set; }

        // Construtor sem parâmetros para o Builder
        private LacUnidTransp() { }

        // Método para Criar o Builder da Classe
        public static LacUnidTransp Criar()
        {
            return new LacUnidTransp();
        }

        #region Métodos da Classe "Raiz" (Root)

        /// <summary>
        /// The seal number is cleaned of spaces and a new instance is returned.
        /// </summary>
        public LacUnidTransp ComnLacre(string nlacre)
        {
            nLacre = HelperString.LimparEspacos(nlacre);
            return Build();
        }

        #endregion Métodos da Classe "Raiz" (Root)
    }
}
