using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.Q01
{
	/// <summary>
	/// Each set member writes its own child element; a null member writes nothing.
	/// </summary>
	public class PIS
    {
		/// <summary>
		/// Tributado normalmente.
		/// </summary>
		[XmlElement(ElementName = "PISAliq")]
		public PISAliq PISAliq { get; set; }
		/// <summary>
		/// Taxed-by-quantity variant; its class is referenced here but not defined in this file.
		/// </summary>
		[XmlElement(ElementName = "PISQtde")]
		public PISQtde PISQtde { get; set; }

		/// <summary>
		/// Não tributado.
		/// </summary>
		[XmlElement(ElementName = "PISNT")]
		public PISNT PISNT { get; set; }

		/// <summary>
		/// Outras operações.
		/// </summary>
		[XmlElement(ElementName = "PISOutr")]
		public PISOutr PISOutr { get; set; }
	}

	public class PISAliq
    {
		/// <summary>
		/// Uma tabela CST para cada finalidade.
		/// </summary>
		[XmlIgnore]
		public int CST { get; set; }
		[XmlElement(ElementName = "CST")]
		public string stringCST
		{
			// A one-digit CST is padded to two characters, so 1 is written as "01".
			get { return CST.ToString().PadLeft(2, '0'); }
			// int.Parse drops the leading zero on read, and the getter puts it back when writing.
			set { CST = int.Parse(value); }
		}

		/// <summary>
		/// Valor da base de cálculo do PIS.
		/// </summary>
		[XmlIgnore]
		public decimal vBC { get; set; }
		[XmlElement(ElementName = "vBC")]
		public string stringVBC
		{
			// The values in this group are always written, even when zero, unlike those in PISST.
			get { return vBC.ToString("F2", CultureInfo.InvariantCulture); }
			set { vBC = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo); }
		}

		/// <summary>
		/// Alíquota do PIS (em percentual).
		/// </summary>
		[XmlIgnore]
		public decimal pPIS { get; set; }
		[XmlElement(ElementName = "pPIS")]
		public string stringPPIS
		{
			get { return pPIS.ToString("F2", CultureInfo.InvariantCulture); }
			set { pPIS = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo); }
		}

		/// <summary>
		/// Valor do PIS.
		/// </summary>
		[XmlIgnore]
		public decimal vPIS { get; set; }
		[XmlElement(ElementName = "vPIS")]
		public string stringVPIS
		{
			get { return vPIS.ToString("F2", CultureInfo.InvariantCulture); }
			set { vPIS = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo); }
		}
	}

	public class PISNT
    {
		/// <summary>
		/// Código da situação tributária do PIS.
		/// </summary>
		[XmlIgnore]
		public int CST { get; set; }
		[XmlElement(ElementName = "CST")]
		public string stringCST
		{
			// Same two-digit padding as PISAliq, so CST 7 is written as "07".
			get { return CST.ToString().PadLeft(2, '0'); }
			set { CST = int.Parse(value); }
		}
	}
}
