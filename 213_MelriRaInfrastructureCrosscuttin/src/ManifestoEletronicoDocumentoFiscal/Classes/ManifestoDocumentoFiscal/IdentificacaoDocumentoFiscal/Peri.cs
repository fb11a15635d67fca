/*
 * Data for one peri entry of an InfNFe, holding nONU, xNomeAE, xClaRisco, grEmb and two
 * quantities. Both quantities are decimals hidden from XML and serialized through string
 * properties with two decimals in the invariant culture. Text setters trim their input through
 * HelperString.LimparEspacos, decimal setters store the value as given, and each setter returns a
 * copy of the current instance made by Build.
 */
using System.Globalization;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.IdentificacaoDocumentoFiscal
{
    public class Peri
    {
        private Peri(string nonu, string xnomeae, string xclarisco, string gremb, decimal qtotprod,
            decimal qvoltipo)
        {
            nONU = nonu;
            xNomeAE = xnomeae;
            xClaRisco = xclarisco;
            grEmb = gremb;
            qTotProd = qtotprod;
            qVolTipo = qvoltipo;
        }

        /// <summary>
        /// Copies all six fields into a new instance, so later setters called on the copy stay
        /// separate from the original.
        /// </summary>
        protected Peri Build()
        {
            return new Peri(nONU, xNomeAE, xClaRisco, grEmb, qTotProd, qVolTipo);
        }

        [XmlElement(ElementName = "nONU")]
        public string nONU { get; set; }

        [XmlElement(ElementName = "xNomeAE")]
        public string xNomeAE { get; set; }

        [XmlElement(ElementName = "xClaRisco")]
        public string xClaRisco { get; set; }

        [XmlElement(ElementName = "grEmb")]
        public string grEmb { get; set; }

        [XmlIgnore]
        public decimal qTotProd { get; set; }

        /// <summary>
        /// Unlike the qtdRat properties in the sibling classes, there is no cut-off here: 0 is
        /// written as "0.00", so qTotProd is always present.
        /// </summary>
        [XmlElement(ElementName = "qTotProd")]
        public string stringqTotProd
        {
            get { return qTotProd.ToString("F2", CultureInfo.InvariantCulture); }
            // Reading accepts only digits with an optional point and throws FormatException on
            // anything else, such as spaces or a thousands separator.
            set { qTotProd = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore]
        public decimal qVolTipo { get; set; }

        /// <summary>
        /// Same scheme as stringqTotProd: 12.5 is written as "12.50", and an unset value as "0.00".
        /// </summary>
        [XmlElement(ElementName = "qVolTipo")]
        public string stringqVolTipo
        {
            get { return qVolTipo.ToString("F2", CultureInfo.InvariantCulture); }
            set { qVolTipo = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }
        // Construtor sem parâmetros para o Builder
        private Peri() { }

        // Método para Criar o Builder da Classe
        public static Peri Criar()
        {
            return new Peri();
        }

        #region Métodos da Classe "Raiz" (Root)

        public Peri ComnONU(string nonu)
        {
            nONU = HelperString.LimparEspacos(nonu);
            return Build();
        }

        public Peri ComxNomeAE(string xnomeae)
        {
            xNomeAE = HelperString.LimparEspacos(xnomeae);
            return Build();
        }

        public Peri ComxClaRisco(string xclarisco)
        {
            xClaRisco = HelperString.LimparEspacos(xclarisco);
            return Build();
        }

        public Peri ComgrEmb(string gremb)
        {
            grEmb = HelperString.LimparEspacos(gremb);
            return Build();
        }

        public Peri ComqTotProd(decimal qtotprod)
        {
            qTotProd = qtotprod;
            return Build();
        }

        public Peri ComqVolTipo(decimal qvoltipo)
        {
            qVolTipo = qvoltipo;
            return Build();
        }

        #endregion Métodos da Classe "Raiz" (Root)
    }
}
