/*
 * Plain classes that XmlSerializer maps to nested elements of the air mode, with Peri nesting
 * InfTotAP. Money and quantity values are held as decimal behind XmlIgnore, and a string twin
 * property does the text conversion in both directions.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.
	InfCTeNormal.InfModals.Aereos
{
	public class NatCarga
	{
		[XmlElement(ElementName = "xDime")] public string xDime { get; set; }

		/// <summary>
		/// Because XmlElement sits on a list, each string becomes its own repeated cInfManu element
		/// with no wrapper. A null list writes nothing.
		/// </summary>
		[XmlElement(ElementName = "cInfManu")] public List<string> cInfManu { get; set; }
	}

	public class Peri
	{
		/// <summary>
		/// The XML element is nOnu, not nONU, since the attribute's name is what gets written and
		/// read.
		/// </summary>
		[XmlElement(ElementName = "nOnu")] public string nONU { get; set; }

		[XmlElement(ElementName = "qTotEmb")] public string qTotEmb { get; set; }

		[XmlElement(ElementName = "infTotAP")] public InfTotAP InfTotAP { get; set; }
	}

	public class Tarifa
	{
		[XmlElement(ElementName = "CL")] public string CL { get; set; }

		[XmlElement(ElementName = "cTar")] public string cTar { get; set; }

		[XmlIgnore]
		public decimal vTar { get; set; }

		[XmlElement(ElementName = "vTar")]
		public string stringvTar
		{
			// Always written with two decimals in invariant culture, so 1234.5 becomes "1234.50"
			// and an unset value becomes "0.00".
			get => vTar.ToString("F2", CultureInfo.InvariantCulture);
			// Only AllowDecimalPoint is set, so a sign, a thousands separator, surrounding
			// whitespace or null makes Parse throw.
			set => vTar = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
		}
	}

	public class InfTotAP
	{
		[XmlIgnore]
		public decimal qTotProd { get; set; }

		[XmlElement(ElementName = "qTotProd")]
		public string stringqTotProd
		{
			// Uses the same two-decimal invariant round trip as Tarifa.vTar.
			get => qTotProd.ToString("F2", CultureInfo.InvariantCulture);
			set => qTotProd = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
		}

		[XmlElement(ElementName = "uniAP")] public int uniAP { get; set; }
	}
}
