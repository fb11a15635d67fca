/*
 * Holds references for the substitution: an NF-e key, a RefNF block and a CT-e key. Both keys pass
 * through HelperString.LimparEspacos before storage.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.InfCteSubs
{
    public class TomaIcms
    {
        /// <summary>
        /// Each of the three elements is written only when it is non-null. Setting one through its
        /// Com method does not clear the others, so every value set appears in the XML.
        /// </summary>
        [XmlElement(ElementName = "refNFe")]
        public string refNFe { get; set; }

        [XmlElement(ElementName = "refNF")]
        public RefNF RefNF { get; set; }

        [XmlElement(ElementName = "refCte")]
        public string refCte { get; set; }

        public static TomaIcms Criar()
        {
            return new TomaIcms();
        }

        public TomaIcms ComChaveNfeEmitidaPeloTomador(string chaveNfeEmitidaPeloTomador)
        {
            refNFe = HelperString.LimparEspacos(chaveNfeEmitidaPeloTomador);
            return this;
        }

        public TomaIcms ComInformacaoNfOuCtEmitidoPeloTomador(RefNF informacaoNfOuCtEmitidoPeloTomador)
        {
            RefNF = informacaoNfOuCtEmitidoPeloTomador;
            return this;
        }

        public TomaIcms ComChaveCteEmitidaPeloTomador(string chaveCteEmitidaPeloTomador)
        {
            refCte = HelperString.LimparEspacos(chaveCteEmitidaPeloTomador);
            return this;
        }
    }
}
