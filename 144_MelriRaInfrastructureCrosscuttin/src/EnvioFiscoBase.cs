/*
 * Root of every fiscal submission. It holds the layout version, serialized as an XML attribute,
 * and the log folder. Subclasses supply signing, the file name, the SOAP method and its arguments.
 */
using System;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.EnvioPafEcf
{
    public abstract class EnvioFiscoBase
    {
        // Caminho do Log
        [XmlIgnore]
        public string CaminhoLogs => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Fiscal");

        // Versão
        private double _Versao;
        [XmlIgnore]
        public double Versao
        {
            get { return _Versao; }
            set { _Versao = value; }
        }

        /// <summary>
        /// XML round-trips Versao through this string, so Versao itself is ignored by the
        /// serializer.
        /// </summary>
        [XmlAttribute(AttributeName = "Versao")]
        public string VersaoReadOnly
        {
            // Always uses one decimal and a dot, so 1 becomes "1.0".
            get { return Versao.ToString("F1", CultureInfo.InvariantCulture); }
            set
            {
                // Only a decimal point is allowed, so a sign, whitespace or group separators make
                // Parse throw; "1.5" gives 1.5.
                Versao = Double.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }

        // Assinatura
        public abstract void SetarSignature(string signature);

        // Nome do Arquivo do Parâmetro Envio
        [XmlIgnore]
        public abstract string Arquivo { get; }

        // Método do Soap (webservice)
        [XmlIgnore]
        public abstract string MetodoEnviar { get; }

        [XmlIgnore]
        public abstract object[] ParametrosEnvio { get; }

        // To Text
        public abstract string ToText();
    }
}
