/*
 * Serializes the procEventoNFe element, pairing an event with its return under a versao attribute
 * that defaults to 1.0.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.Eventos;
using System;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.ConsultaSituacaoLoteNotaFiscal
{
    [Serializable]
    [XmlRoot(ElementName = "procEventoNFe", Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class ProcEventoNFe
    {
        public ProcEventoNFe()
        {
            Versao = 1.0;
        }

        [XmlIgnore]
        public double Versao { get; set; }

        [XmlAttribute(AttributeName = "versao")]
        public string stringVersao
        {
            get
            {
                // 1.0 is written as "1.00". The setter parses the attribute back with invariant
                // culture and allows only a decimal point, so any other formatting throws.
                return Versao.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            }

            set
            {
                Versao = double.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint,
                    System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }

        /// <summary>
        /// Both children start null, and a null child is omitted when serializing.
        /// </summary>
        [XmlElement(ElementName = "evento")]
        public Evento evento { get; set; }

        [XmlElement(ElementName = "retEvento")]
        public RetEvento retEvento { get; set; }
    }
}
