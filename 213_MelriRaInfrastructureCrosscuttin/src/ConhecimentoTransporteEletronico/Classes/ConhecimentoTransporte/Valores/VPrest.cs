/*
 * Holds the service values: the total and the amount to receive, kept as decimals and exposed to
 * XML as two-decimal strings, plus the list of value components.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Valores
{
    public class VPrest
    {
        [XmlIgnore]
        public decimal ValorTotalPrestacao { get; set; }

        [XmlElement(ElementName = "vTPrest")]
        public string stringVBC
        {
            // F2 with the invariant culture always gives a dot and two decimals: 1500m becomes
            // "1500.00" and 10.456m becomes "10.46".
            get => ValorTotalPrestacao.ToString("F2", CultureInfo.InvariantCulture);
            // Only a decimal point is allowed when reading, so "-1.00", "1,500.00" or text with
            // surrounding spaces throw FormatException.
            set => ValorTotalPrestacao = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
        }
        
        [XmlIgnore]
        public decimal ValorReceber { get; set; }

        [XmlElement(ElementName = "vRec")]
        public string stringVRec
        {
            get => ValorReceber.ToString("F2", CultureInfo.InvariantCulture);
            set => ValorReceber = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
        }

        [XmlElement(ElementName = "Comp")]
        public List<Comp> Comp { get; set; }

        public static VPrest Criar()
        {
            return new VPrest();
        }

        public VPrest ComValorTotalPrestacao(decimal valorTotalPrestacao)
        {
            ValorTotalPrestacao = valorTotalPrestacao;
            return this;
        }

        public VPrest ComValorReceber(decimal valorReceber)
        {
            ValorReceber = valorReceber;
            return this;
        }

        public VPrest AdicionarComponenteValorPrestacao(List<Comp> componente)
        {
            // Replaces any earlier list instead of appending to it; each item is written as its
            // own Comp element.
            Comp = componente;
            return this;
        }

    }
}
