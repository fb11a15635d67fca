/*
 * XML mapping for other originating documents. InfOutros is built fluently and nests lists of
 * InfUnidCarga and InfUnidTransp, and InfUnidTransp can nest InfUnidCarga again. Dates are held as
 * DateTime and amounts as decimal behind XmlIgnore. Their string twins turn default or
 * non-positive values into null so the element is left out, and they parse incoming text back with
 * invariant rules.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.
	InfCTeNormal.InfDocumentos
{
	public class InfOutros
	{
		[XmlElement(ElementName = "tpDoc")]
		public string tpDoc { get; set; }

		[XmlElement(ElementName = "descOutros")]
		public string descOutros { get; set; }

		[XmlElement(ElementName = "nDoc")]
		public string nDoc { get; set; }

		[XmlIgnore]
		public DateTime dEmi { get; set; }

		[XmlElement(ElementName = "dEmi")]
		public string stringdEmi
		{
			get
			{
				// MinValue is the default of an unset DateTime, so a document with no issue date
				// writes no dEmi.
				var result = dEmi == DateTime.MinValue
					? null
					: $"{dEmi:yyyy-MM-dd}";
				return result;
			}
			set => dEmi = FormatoDataHora.FormatarData(value, '-');
		}

		[XmlIgnore]
		public decimal vDocFisc { get; set; }

		[XmlElement(ElementName = "vDocFisc")]
		public string stringvDocFisc
		{
			get
			{
				// Only positive values are written: 1500 becomes "1500.00", while zero or a
				// negative amount yields null and vDocFisc is left out.
				var retorno = vDocFisc > 0
					? vDocFisc.ToString("F2", CultureInfo.InvariantCulture)
					: null;

				return retorno;
			}
			// Parsing accepts only digits and one decimal point; a sign, separator, whitespace or
			// null throws.
			set => vDocFisc = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
		}

		[XmlIgnore]
		public DateTime dPrev { get; set; }

		[XmlElement(ElementName = "dPrev")]
		public string stringdPrev
		{
			get
			{
				var result = dPrev == DateTime.MinValue
					? null
					: $"{dPrev:yyyy-MM-dd}";
				return result;
			}

			set => dPrev = FormatoDataHora.FormatarData(value, '-');
		}

		/// <summary>
		/// The property name is lowercase here, unlike in InfUnidTransp, but both map to repeated
		/// infUnidCarga elements with no wrapper. Neither list has a Com method.
		/// </summary>
		[XmlElement(ElementName = "infUnidCarga")]
		public List<InfUnidCarga> infUnidCarga { get; set; }

		[XmlElement(ElementName = "infUnidTransp")]
		public List<InfUnidTransp> InfUnidTransp { get; set; }

		public static InfOutros Criar()
		{
			return new InfOutros();
		}

		public InfOutros ComTipoDocumentoOriginario(int tipoDocumentoOriginario)
		{
			// Pads to at least two digits: 5 becomes "05", 12 stays "12" and 123 stays "123".
			tpDoc = tipoDocumentoOriginario.ToString("00");

			return this;
		}

		public InfOutros ComDescricaoOutros(string descricaoOutros)
		{
			descOutros = descricaoOutros;

			return this;
		}

		public InfOutros ComNumero(long numero)
		{
			// Written as plain digits with no padding, so 4521 becomes "4521".
			nDoc = numero.ToString();

			return this;
		}

		public InfOutros ComDataEmissao(DateTime dataEmissao)
		{
			dEmi = dataEmissao;

			return this;
		}

		public InfOutros ComValorTotalNota(decimal valorTotalNota)
		{
			// Zero or a negative value is accepted here, but the getter then leaves vDocFisc out.
			vDocFisc = valorTotalNota;

			return this;
		}

		public InfOutros ComDataPrevisao(DateTime dataPrevisao)
		{
			// dPrev follows the same rule as dEmi, where MinValue means absent.
			dPrev = dataPrevisao;

			return this;
		}
	}

	public class InfUnidCarga
	{
		[XmlElement(ElementName = "tpUnidCarga")]
		public string tpUnidCarga { get; set; }

		[XmlElement(ElementName = "idUnidCarga")]
		public string idUnidCarga { get; set; }

		[XmlElement(ElementName = "lacUnidCarga")]
		public List<LacUnidCarga> LacUnidCarga { get; set; }

		[XmlIgnore]
		public decimal qtdRat { get; set; }

		[XmlElement(ElementName = "qtdRat")]
		public string stringQtdRat
		{
			get
			{
				// Same positive-only rule: 2.5 writes "2.50" and zero writes nothing.
				var retorno = qtdRat > 0
					? qtdRat.ToString("F2", CultureInfo.InvariantCulture)
					: null;

				return retorno;
			}
			set => qtdRat = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
		}
	}

	public class InfUnidTransp
	{
		[XmlElement(ElementName = "tpUnidTransp")]
		public string tpUnidTransp { get; set; }

		[XmlElement(ElementName = "idUnidTransp")]
		public string idUnidTransp { get; set; }

		[XmlElement(ElementName = "lacUnidTransp")]
		public List<LacUnidTransp> LacUnidTransp { get; set; }

		/// <summary>
		/// Lets a transport unit carry its own cargo units by nesting InfUnidCarga inside
		/// InfUnidTransp.
		/// </summary>
		[XmlElement(ElementName = "infUnidCarga")]
		public List<InfUnidCarga> InfUnidCarga { get; set; }

		[XmlIgnore]
		public decimal qtdRat { get; set; }

		[XmlElement(ElementName = "qtdRat")]
		public string stringQtdRat
		{
			get
			{
				var retorno = qtdRat > 0
					? qtdRat.ToString("F2", CultureInfo.InvariantCulture)
					: null;

				return retorno;
			}
			set => qtdRat = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
		}
	}

	/// <summary>
	/// LacUnidCarga and LacUnidTransp have the same shape. Each list item becomes one element
	/// holding a single nLacre.
	/// </summary>
	public class LacUnidCarga
	{
		[XmlElement(ElementName = "nLacre")]
		public string nLacre { get; set; }
	}

	public class LacUnidTransp
	{
		[XmlElement(ElementName = "nLacre")]
		public string nLacre { get; set; }
	}
}
