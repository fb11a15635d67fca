using System.Globalization;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Valores
{
    /// <summary>
    /// Value component of the service price, with a name and amount.
    /// </summary>
    public class Comp
    {
        [XmlElement(ElementName = "xNome")] public string Nome { get; set; }
        [XmlIgnore] public decimal Valor { get; set; }

        /// <summary>
        /// Always written with two decimals and a dot separator, whatever the thread culture; 12.5
        /// becomes "12.50".
        /// </summary>
        [XmlElement(ElementName = "vComp")]
        public string stringVComp
        {
            get { return Valor.ToString("F2", CultureInfo.InvariantCulture); }
            // Only a decimal point is allowed when parsing, so a sign or thousands separator makes
            // the parse throw.
            set { Valor = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        public static Comp Criar()
        {
            return new Comp();
        }

        public Comp ComNome(string nome)
        {
            Nome = HelperString.LimparEspacos(nome);
            return this;
        }

        public Comp ComValor(decimal valor)
        {
            Valor = valor;
            return this;
        }
    }
}
