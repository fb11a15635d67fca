/*
 * Service value totals: the total and the amount receivable, each kept as a decimal and written
 * with two decimals through a string wrapper, plus a list of Comp components written as repeated
 * Comp elements.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.Valores
{
    public class VPrest
    {
        [XmlIgnore] public decimal ValorTotalPrestacao { get; set; }

        /// <summary>
        /// Whatever the wrapper's name, this writes the vTPrest element, so 1500 becomes 1500.00.
        /// </summary>
        [XmlElement(ElementName = "vTPrest")]
        public string stringVBC
        {
            get { return ValorTotalPrestacao.ToString("F2", CultureInfo.InvariantCulture); }
            set
            {
                ValorTotalPrestacao = decimal.Parse(value, NumberStyles.AllowDecimalPoint,
                                                    NumberFormatInfo.InvariantInfo);
            }
        }

        [XmlIgnore] public decimal ValorReceber { get; set; }

        [XmlElement(ElementName = "vRec")]
        public string stringVRec
        {
            get { return ValorReceber.ToString("F2", CultureInfo.InvariantCulture); }
            // Same parsing rule as vTPrest: a sign or thousands separator in the text throws
            // FormatException.
            set { ValorReceber = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlElement(ElementName = "Comp")] public List<Comp> Comp { get; set; }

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

        /// <summary>
        /// Assigns the given list, replacing any earlier components instead of adding to them, and
        /// keeps the caller's reference rather than a copy.
        /// </summary>
        public VPrest AdicionarComponenteValorPrestacao(List<Comp> componente)
        {
            Comp = componente;
            return this;
        }
    }
}
