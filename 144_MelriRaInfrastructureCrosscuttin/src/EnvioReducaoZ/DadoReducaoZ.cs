/*
 * Holds one Z-reduction's figures and turns each typed value into a formatted string element for
 * XML serialization. Each typed property is marked XmlIgnore and paired with a string property
 * that the serializer reads and writes instead. That way numbers and dates are padded or
 * reformatted on output and parsed back on input. Partial totals build up in a list that the
 * constructor creates.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.EnvioPafEcf.EnvioReducaoZ
{
    public class DadoReducaoZ
    {
        #region Propriedades
        [XmlIgnore]
        public DateTime DataReferencia { get; set; }

        /// <summary>
        /// Writes only the date part. On read, text that DateTime.TryParse rejects leaves
        /// DataReferencia unchanged.
        /// </summary>
        [XmlElement(ElementName = "DataReferencia")]
        public string DataReferenciaReadOnly
        {
            get
            {
                return DataReferencia.Date.ToString("yyyy-MM-dd");
            }
            set
            {
                if (DateTime.TryParse(value, out var val)) 
                    DataReferencia = val;
            }
        }

        [XmlIgnore]
        public DateTime DataHoraEmissaoReducaoZ { get; set; }

        /// <summary>
        /// Emits the date and time joined by a literal T, as yyyy-MM-ddTHH:mm:ss; unparseable input
        /// keeps the previous value.
        /// </summary>
        [XmlElement(ElementName = "DataHoraEmissao")]
        public string DataHoraEmissaoReducaoZReadOnly
        {
            get
            {
                return DataHoraEmissaoReducaoZ.ToString("yyyy-MM-ddTHH:mm:ss");
            }
            set
            {
                if (DateTime.TryParse(value, out var val))
                    DataHoraEmissaoReducaoZ = val;
            }
        }

        [XmlIgnore]
        public int CRZ { get; set; }

        /// <summary>
        /// Pads to four digits, so CRZ 7 is written as 0007; non-integer input is ignored.
        /// </summary>
        [XmlElement(ElementName = "CRZ")]
        public string CRZReadOnly
        {
            get
            {
                return CRZ.ToString("0000");
            }
            set
            {
                if (int.TryParse(value, out var val))
                    CRZ = val;
            }
        }

        [XmlElement(ElementName = "COO")]
        public string COO { get; set; }

        [XmlIgnore]
        public int CRO { get; set; }

        /// <summary>
        /// Pads to three digits, so CRO 3 becomes 003.
        /// </summary>
        [XmlElement(ElementName = "CRO")]
        public string CROReadOnly
        {
            get
            {
                return CRO.ToString("000");
            }
            set
            {
                if(int.TryParse(value, out var val))
                    CRO = val;
            }
        }

        [XmlIgnore]
        public decimal VendaBrutaDiaria { get; set; }

        /// <summary>
        /// Formats with twelve integer digits and two decimals, so 1234.5 becomes 000000001234.50
        /// before ApenasNumeros is applied; the setter goes through FormatarParaDecimal(2, 0).
        /// </summary>
        [XmlElement(ElementName = "VendaBrutaDiaria")]
        public string VendaBrutaDiariaReadOnly
        {
            get
            {
                return string.Format("{0:000000000000.00}", VendaBrutaDiaria).ApenasNumeros();
            }
            set
            {
                VendaBrutaDiaria = value.FormatarParaDecimal(2, 0);
            }
        }

        [XmlIgnore]
        public decimal GT { get; set; }

        /// <summary>
        /// Uses the same scheme as VendaBrutaDiaria, but with sixteen integer digits.
        /// </summary>
        [XmlElement("GT")]
        public string GTReadOnly
        {
            get
            {
                return string.Format("{0:0000000000000000.00}", GT).ApenasNumeros();
            }
            set
            {
                GT = value.FormatarParaDecimal(2, 0);
            }
        }

        public List<TotalizadorParcial> TotalizadoresParciais { get; set; }

        /// <summary>
        /// Kept in memory only and never written to the XML.
        /// </summary>
        [XmlIgnore]
        public ModeloEcf ModeloEcf { get; set; }

        #endregion

        #region Metodos públicos

        /// <summary>
        /// A null total is skipped silently; others are appended in call order.
        /// </summary>
        public void AdicionarTotalizador(TotalizadorParcial totalizador)
        {
            if (totalizador == null)
                return;

            TotalizadoresParciais.Add(totalizador);
        }

        #endregion
        #region Contructor

        public DadoReducaoZ()
        {
            TotalizadoresParciais = new List<TotalizadorParcial>();
        }

        #endregion
    }
}
