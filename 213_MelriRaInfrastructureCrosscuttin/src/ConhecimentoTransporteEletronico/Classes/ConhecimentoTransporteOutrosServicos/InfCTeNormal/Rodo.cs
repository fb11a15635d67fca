/*
 * Holds the road-modal data, the only Modal subtype that InfModal maps, written as rodoOS. Both
 * string identifiers pass through HelperString.LimparEspacos. The vehicle and charter blocks are
 * attached by reference through their Com methods, and a part left null is omitted.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.InfCTeNormal
{
    [System.Serializable]
    [XmlRoot(ElementName = "rodoOS", Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class Rodo : Modal
    {
        [XmlElement(ElementName = "TAF")]
        public string TermoAutorizacaoFretamento { get; set; }

        [XmlElement(ElementName = "NroRegEstadual")]
        public string NumeroRegistroEstadual { get; set; }

        /// <summary>
        /// Veic carries the plate, RENAVAM, UF and an owner block, Prop.
        /// </summary>
        [XmlElement(ElementName = "veic")]
        public Veic Veiculo { get; set; }

        /// <summary>
        /// InfFretamento writes dhViagem only when its type equals 1.
        /// </summary>
        [XmlElement(ElementName = "infFretamento")]
        public InfFretamento InformacaoFretamento { get; set; }

        public static Rodo Criar()
        {
            return new Rodo();
        }

        public Rodo ComTermoAutorizacaoFretamento(string termoAutorizacaoFretamento)
        {
            this.TermoAutorizacaoFretamento = Helper.HelperString.LimparEspacos(termoAutorizacaoFretamento);
            return this;
        }

        public Rodo ComNumeroRegistroEstadual(string numeroRegistroEstadual)
        {
            this.NumeroRegistroEstadual = Helper.HelperString.LimparEspacos(numeroRegistroEstadual);
            return this;
        }

        public Rodo ComVeiculo(Veic veiculo)
        {
            this.Veiculo = veiculo;
            return this;
        }

        public Rodo ComInformacaoFretamento(InfFretamento informacaoFretamento)
        {
            this.InformacaoFretamento = informacaoFretamento;
            return this;
        }
    }
}
