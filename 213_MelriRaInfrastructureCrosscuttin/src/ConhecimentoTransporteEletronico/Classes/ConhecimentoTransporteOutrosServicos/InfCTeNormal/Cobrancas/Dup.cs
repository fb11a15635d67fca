/*
 * Describes one installment: its number, an optional due date and an optional value. The string
 * properties do the XML formatting.
 */
using System;
using System.Globalization;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.InfCTeNormal.Cobrancas
{
    public class Dup
    {
        [XmlElement(ElementName = "nDup")]
        public int nDup { get; set; } //Obrigatório Numeração da duplicata

        [XmlIgnore]
        public DateTime dVenc { get; set; } //Opcional 
        [XmlElement(ElementName = "dVenc")]
        public string stringdVenc
        {
            // DateTime.MinValue counts as unset and yields null, so dVenc is omitted. Otherwise
            // only the date part is written, as yyyy-MM-dd.
            get { return dVenc != DateTime.MinValue ? $"{dVenc:yyyy-MM-dd}" : null; }
            set { dVenc = FormatoDataHora.FormatarData(value, '-'); }
        }

        [XmlIgnore]
        public decimal vDup { get; set; } //Opcional Valor da duplicata 
        [XmlElement(ElementName = "vDup")]
        public string stringvDup
        {
            // Values of zero or below are omitted. A value of 1234.5 is written as "1234.50", with
            // a dot in any culture. The parser allows only digits and a decimal point, so a sign
            // or a thousands separator throws.
            get { return vDup > 0 ? vDup.ToString("F2", CultureInfo.InvariantCulture) : null; }
            set { vDup = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        public static Dup Criar()
        {
            return new Dup();
        }

        public Dup ComOrdem(int ordem)
        {
            this.nDup = ordem;
            return this;
        }

        public Dup ComVencimento(DateTime vencimento)
        {
            this.dVenc = vencimento;
            return this;
        }

        public Dup ComValor(decimal valor)
        {
            this.vDup = valor;
            return this;
        }
    }
}
