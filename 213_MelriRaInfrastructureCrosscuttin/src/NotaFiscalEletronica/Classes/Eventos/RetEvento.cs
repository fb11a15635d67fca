/*
 * Wraps one event outcome from a retEnvEvento reply: a versao attribute plus the InfEventoRet
 * block.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.ConsultaSituacaoLoteNotaFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.Eventos
{
    using System.Xml.Serialization;
    using System.Globalization;

    public class RetEvento
    {
        /// <summary>
        /// Versão do leiaute.
        /// </summary>
        [XmlIgnore]
        public double Versao { get; set; }

        /// <summary>
        /// Versão do leiaute.
        /// </summary>
        [XmlAttribute(AttributeName = "versao")]
        public string stringVersao
        {
            // Invariant "F2" formatting keeps a point as the separator on any locale, so 1 becomes
            // "1.00". The setter accepts only digits and a decimal point.
            get => this.Versao.ToString("F2", CultureInfo.InvariantCulture);

            set => this.Versao = double.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
        }
        
        /// <summary>
        /// Informações do Evento.
        /// </summary>
        [XmlElement(ElementName = "infEvento")]
        public InfEventoRet infEvento { get; set; }
    }
}
