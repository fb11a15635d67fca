/*
 * Describes one cargo insurance entry. InfCTeNorm keeps a list of these, and each one is written
 * as a seg element.
 */
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.InfCTeNormal
{
    public class Seg
    {
        /// <summary>
        /// Always written as an integer, 0 included. The builder stores whatever number it
        /// receives.
        /// </summary>
        [XmlElement(ElementName = "respSeg")]
        public int ResponsavelSeguro { get; set; }

        [XmlElement(ElementName = "xSeg")]
        public string NomeSeguradora { get; set; }

        [XmlElement(ElementName = "nApol")]
        public string NumeroApolice { get; set; }

        public static Seg Criar()
        {
            return new Seg();
        }

        public Seg ComResponsavelSeguro(int responsavelSeguro)
        {
            this.ResponsavelSeguro = responsavelSeguro;
            return this;
        }

        /// <summary>
        /// Both text fields go through HelperString.LimparEspacos. The element is omitted whenever
        /// the stored value is null.
        /// </summary>
        public Seg ComNomeSeguradora(string nomeSeguradora)
        {
            this.NomeSeguradora = HelperString.LimparEspacos(nomeSeguradora);
            return this;
        }

        public Seg ComNumeroApolice(string numeroApolice)
        {
            this.NumeroApolice = HelperString.LimparEspacos(numeroApolice);
            return this;
        }
    }
}
