/*
 * Holds the pDif and vDif pair for XML serialization, each kept as a decimal and written by a
 * string twin in invariant, two-decimal form. The fluent Criar and Com... calls set both on one
 * instance. pDif is written before vDif because XmlSerializer follows declaration order.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Impostos.IbsCbs
{
    public class gDif
    {
        [XmlIgnore]
        public decimal pDif { get; set; }

        [XmlElement(ElementName = "pDif")]
        public string stringpDif
        {
            // A percentage such as 33.333 is written as "33.33", so the extra digits stored in
            // pDif are not in the XML.
            get => pDif.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            set => pDif = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture);
        }

        [XmlIgnore]
        public decimal vDif { get; set; }

        [XmlElement(ElementName = "vDif")]
        public string stringvDif
        {
            get => vDif.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            set => vDif = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture);
        }

        public static gDif Criar()
        {
            return new gDif();
        }

        public gDif ComPercentualDiferimento(decimal percentualDiferimento)
        {
            pDif = percentualDiferimento;
            return this;
        }

        public gDif ComValorDiferimento(decimal valorDiferimento)
        {
            vDif = valorDiferimento;
            return this;
        }
    }
}
