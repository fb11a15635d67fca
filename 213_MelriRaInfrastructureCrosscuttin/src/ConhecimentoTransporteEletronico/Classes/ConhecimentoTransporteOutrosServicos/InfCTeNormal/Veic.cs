/*
 * Describes the vehicle used in road transport, including its owner block, and is built through
 * chained Com methods.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.InfCTeNormal
{
    public class Veic
    {
        [XmlElement(ElementName = "placa")]
        public string Placa { get; set; }

        [XmlElement(ElementName = "RENAVAM")]
        public string Renavam { get; set; }

        [XmlElement(ElementName = "prop")]
        public Prop ProprietarioVeiculo { get; set; }

        [XmlElement(ElementName = "UF")]
        public string Uf { get; set; }

        public static Veic Criar()
        {
            return new Veic();
        }

        public Veic ComPlaca(string placa)
        {
            // The plate is cleaned in two passes: HelperString.RemoverPontoBarraHifen runs first,
            // and its result then goes through LimparEspacos.
            Placa = HelperString.LimparEspacos(HelperString.RemoverPontoBarraHifen(placa));
            return this;
        }

        public Veic ComRenavam(string renavam)
        {
            Renavam = HelperString.LimparEspacos(renavam);
            return this;
        }

        public Veic ComProprietarioVeiculo(Prop proprietarioVeiculo)
        {
            ProprietarioVeiculo = proprietarioVeiculo;
            return this;
        }

        /// <summary>
        /// Unlike the other text setters, UF is stored exactly as given.
        /// </summary>
        public Veic ComUf(string uf)
        {
            Uf = uf;
            return this;
        }
    }
}
