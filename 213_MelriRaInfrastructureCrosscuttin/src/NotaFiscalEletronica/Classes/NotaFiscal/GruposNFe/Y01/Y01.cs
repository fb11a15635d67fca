using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.Y01
{
	/// <summary>
	/// Tag de cobrança exigida na nota.
	/// </summary>
	public class Cobr
	{
		/// <summary>
		/// The installment list starts empty so callers can add to it without a null check; an
		/// empty list writes no dup elements.
		/// </summary>
		public Cobr()
		{
			dup = new List<Dup>();
		}

		/// <summary>
		/// Dados da fatura.
		/// </summary>
		[XmlElement(ElementName = "fat")]
		public Fat fat { get; set; }

		/// <summary>
		/// Grupo de parcelas da fatura.
		/// </summary>
		[XmlElement(ElementName = "dup")]
		public List<Dup> dup { get; set; }
	}

	/// <summary>
	/// Classe que representa o grupo de parcelas da fatura
	/// </summary>
	public class Dup
	{
		/// <summary>
		/// Número da parcela.
		/// </summary>
		[XmlElement(ElementName = "nDup")]
		public string nDup { get; set; }

		/// <summary>
		/// Data de vencimento desta parcela.
		/// </summary>
		[XmlIgnore]
		public DateTime dVenc { get; set; }
		/// <summary>
		/// XML view of dVenc, always written as year-month-day, so 2024-03-05 goes out as
		/// "2024-03-05" whatever the thread culture.
		/// </summary>
		[XmlElement(ElementName = "dVenc")]
		public string stringDVenc
		{
			get { return dVenc.ToString("yyyy-MM-dd"); }
			// Reading goes through FormatarData with '-' as the separator, so an incoming date
			// must use that separator.
			set { dVenc = FormatoDataHora.FormatarData(value, '-'); }
		}

		/// <summary>
		/// Valor desta parcela.
		/// </summary>
		[XmlIgnore]
		public decimal vDup { get; set; }
		[XmlElement(ElementName = "vDup")]
		public string stringVDup
		{
			// Always two decimals with a point, so 1234.5 becomes "1234.50"; a zero amount still
			// goes out as "0.00".
			get { return vDup.ToString("F2", System.Globalization.CultureInfo.InvariantCulture); }
			// Only a decimal point is allowed, so a thousands separator or a leading minus sign
			// makes Parse throw.
			set { vDup = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo); }
		}
	}

	/// <summary>
	/// Classe que representa os dados da fatura.
	/// </summary>
	public class Fat
	{
		/// <summary>
		/// Número da fatura.
		/// </summary>
		[XmlElement(ElementName = "nFat")]
		public string nFat { get; set; }

		/// <summary>
		/// Valor original da fatura.
		/// </summary>
		[XmlIgnore]
		public decimal vOrig { get; set; }
		/// <summary>
		/// Fat amounts are always written, even when zero, unlike the optional ISSQN and PIS ST
		/// values.
		/// </summary>
		[XmlElement(ElementName = "vOrig")]
		public string stringVOrig
		{
			get { return vOrig.ToString("F2", System.Globalization.CultureInfo.InvariantCulture); }
			set { vOrig = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo); }
		}

		/// <summary>
		/// Valor do desconto.
		/// </summary>
		[XmlIgnore]
		public decimal vDesc { get; set; }
		[XmlElement(ElementName = "vDesc")]
		public string stringVDesc
		{
			get { return vDesc.ToString("F2", System.Globalization.CultureInfo.InvariantCulture); }
			set { vDesc = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo); }
		}

		/// <summary>
		/// Valor líquido da fatura.
		/// </summary>
		[XmlIgnore]
		public decimal vLiq { get; set; }
		[XmlElement(ElementName = "vLiq")]
		public string stringVLiq
		{
			get { return vLiq.ToString("F2", System.Globalization.CultureInfo.InvariantCulture); }
			set { vLiq = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo); }
		}
	}
}
