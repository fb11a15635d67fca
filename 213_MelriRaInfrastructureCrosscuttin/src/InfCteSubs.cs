/*
 * XML mapping for the substitution block. InfCteSub carries keys and a TomaICMS, which holds
 * alternative references including a RefNF. Only InfCteSub has a fluent builder. Money and date
 * fields are held as decimal or DateTime behind XmlIgnore, with string twins doing the conversion.
 */
using System;
using System.Globalization;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.
	InfCTeNormal.InfCteSubs
{
	public class InfCteSub
	{
		[XmlElement(ElementName = "chCte")]
		public string ChaveCte { get; set; }

		[XmlElement(ElementName = "refCteAnu")]
		public string ChaveCteAnulacao { get; set; }

		[XmlElement(ElementName = "TomaICMS")]
		public TomaICMS TomaICMS { get; set; }

		[XmlElement(ElementName = "indAlteraToma")]
		public string indAlteraToma { get; set; }

		/// <summary>
		/// Entry point for chaining: each Com method below sets one property and returns this.
		/// TomaICMS has no Com method and must be assigned directly.
		/// </summary>
		public static InfCteSub Criar()
		{
			return new InfCteSub();
		}

		public InfCteSub ComChaveCte(string chaveCte)
		{
			ChaveCte = chaveCte.LimparEspacos();

			return this;
		}

		public InfCteSub ComChaveCteAnulacao(string chaveCteAnulacao)
		{
			ChaveCteAnulacao = chaveCteAnulacao.LimparEspacos();

			return this;
		}

		public InfCteSub ComIndicadorAlteracaoTomador(string indicadorAlteracaoTomador)
		{
			indAlteraToma = indicadorAlteracaoTomador.LimparEspacos();

			return this;
		}
	}

	public class RefNF
	{
		[XmlElement(ElementName = "CNPJ")]
		public string CNPJ { get; set; }

		[XmlElement(ElementName = "CPF")]
		public string CPF { get; set; }

		[XmlElement(ElementName = "mod")]
		public string mod { get; set; }

		[XmlElement(ElementName = "serie")]
		public string serie { get; set; }

		[XmlElement(ElementName = "subserie")]
		public string subserie { get; set; }

		/// <summary>
		/// An int is never null, so nro is always written, as 0 when unset.
		/// </summary>
		[XmlElement(ElementName = "nro")]
		public int nro { get; set; }

		[XmlIgnore]
		public decimal valor { get; set; }

		[XmlElement(ElementName = "valor")]
		public string stringvalor
		{
			// Always written with two invariant decimals, so 99.9 becomes "99.90". Parsing rejects
			// signs and group separators.
			get => valor.ToString("F2", CultureInfo.InvariantCulture);
			set => valor = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
		}

		[XmlIgnore]
		public DateTime dEmi { get; set; }

		[XmlElement(ElementName = "dEmi")]
		public string stringdEmi
		{
			get
			{
				// An unset date gives null, so the element is left out. Otherwise only the date
				// part is written.
				var result = dEmi == DateTime.MinValue
					? null
					: $"{dEmi:yyyy-MM-dd}";
				return result;
			}
			set => dEmi = FormatoDataHora.FormatarData(value, '-');
		}
	}

	public class TomaICMS
	{
		/// <summary>
		/// All three references are optional properties, and any that are null are left out of the
		/// XML.
		/// </summary>
		[XmlElement(ElementName = "refNFe")]
		public string refNFe { get; set; }

		[XmlElement(ElementName = "refNF")]
		public RefNF RefNF { get; set; }

		[XmlElement(ElementName = "refCte")]
		public string refCte { get; set; }
	}
}
