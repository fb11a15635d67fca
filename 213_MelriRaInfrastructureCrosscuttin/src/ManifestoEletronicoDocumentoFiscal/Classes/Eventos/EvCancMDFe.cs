/*
 * Payload written as evCancMDFe, holding nProt and xJust beneath the inherited descEvento. The
 * public constructor fixes descEvento, and the private one chains to it, so copies made by Build
 * keep that text.
 */
using System;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.Eventos
{
    [Serializable]
    [XmlRoot(Namespace = "http://www.portalfiscal.inf.br/mdfe", ElementName = "evCancMDFe")]
    public class EvCancMDFe : EventoContainer
    {
        public EvCancMDFe()
        {
            descEvento = "Cancelamento";
        }

        private EvCancMDFe(string nprot, string xjust) : this()
        {
            nProt = nprot;
            xJust = xjust;
        }

        protected EvCancMDFe Build()
        {
            return new EvCancMDFe(nProt, xJust);
        }

        [XmlElement(ElementName = "nProt")]
        public string nProt { get; set; }

        [XmlElement(ElementName = "xJust")]
        public string xJust { get; set; }

        // Método para Criar o Builder da Classe
        public static EvCancMDFe Criar()
        {
            return new EvCancMDFe();
        }

        #region Métodos da Classe "Raiz" (Root)

        public EvCancMDFe ComnProt(string nprot)
        {
            nProt = HelperString.LimparEspacos(nprot);
            return Build();
        }

        /// <summary>
        /// The justification passes through HelperString.LimparEspacos and then
        /// RemoverAcentos(false) before it is stored, while nProt only goes through the first of
        /// the two.
        /// </summary>
        public EvCancMDFe ComxJust(string xjust)
        {
            xJust = HelperString.LimparEspacos(xjust).RemoverAcentos(false);
            return Build();
        }

        #endregion Métodos da Classe "Raiz" (Root)
    }
}
