/*
 * One cargo unit inside an InfUnidTransp, holding a numeric type, an id, repeated lacUnidCarga
 * entries and a qtdRat quantity. The decimal quantity is hidden from XML and passed through
 * stringQtdRat, which writes it with two decimals in the invariant culture. Setters assign on the
 * current instance and then return a copy made by Build.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;

using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.IdentificacaoDocumentoFiscal
{
    public class InfUnidCarga
    {
        private InfUnidCarga(int tpunidcarga, string idunidcarga, List<LacUnidCarga> lacunidcarga, decimal qtdrat)
        {
            tpUnidCarga = tpunidcarga;
            idUnidCarga = idunidcarga;
            LacUnidCarga = lacunidcarga;
            qtdRat = qtdrat;
        }

        protected InfUnidCarga Build()
        {
            return new InfUnidCarga(tpUnidCarga, idUnidCarga, LacUnidCarga, qtdRat);
        }

        /// <summary>
        /// Because this is an int, tpUnidCarga is always written, as 0 if no type was set.
        /// </summary>
        [XmlElement(ElementName = "tpUnidCarga")]
        public int tpUnidCarga { get; set; }

        [XmlElement(ElementName = "idUnidCarga")]
        public string idUnidCarga { get; set; }

        [XmlElement(ElementName = "lacUnidCarga")]
        public List<LacUnidCarga> LacUnidCarga { get; set; }

        [XmlIgnore]
        public decimal qtdRat { get; set; }

        /// <summary>
        /// Zero or negative quantities return null, so qtdRat is left out. Otherwise 1.5 is written
        /// as "1.50", with a dot as the decimal separator whatever the thread culture.
        /// </summary>
        [XmlElement(ElementName = "qtdRat")]
        public string stringQtdRat
        {
            get
            {
                if (qtdRat <= 0) return null;
                return qtdRat.ToString("F2", CultureInfo.InvariantCulture);
            }
            // Parsing accepts only digits and a decimal point: "3.25" reads as 3.25, while a sign,
            // a thousands separator or surrounding spaces throw FormatException.
            set { qtdRat = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        // Construtor sem parâmetros para o Builder
        private InfUnidCarga() { }

        // Método para Criar o Builder da Classe
        public static InfUnidCarga Criar()
        {
            return new InfUnidCarga();
        }

        #region Métodos da Classe "Raiz" (Root)

        public InfUnidCarga ComtpUnidCarga(int tpunidcarga)
        {
            tpUnidCarga = tpunidcarga;
            return Build();
        }

        public InfUnidCarga ComidUnidCarga(string idunidcarga)
        {
            idUnidCarga = HelperString.LimparEspacos(idunidcarga);
            return Build();
        }

        public InfUnidCarga ComLacUnidCarga(List<LacUnidCarga> lacunidcarga)
        {
            LacUnidCarga = lacunidcarga;
            return Build();
        }

        /// <summary>
        /// A non-positive value set here stays in memory but is not serialized.
        /// </summary>
        public InfUnidCarga ComqtdRat(decimal qtdrat)
        {
            qtdRat = qtdrat;
            return Build();
        }

        #endregion Métodos da Classe "Raiz" (Root)
    }
}
