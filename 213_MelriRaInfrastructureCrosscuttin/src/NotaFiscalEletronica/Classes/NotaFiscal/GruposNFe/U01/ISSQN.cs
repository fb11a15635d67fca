using System;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.U01
{
	/// <summary>
	/// vBC, vAliq and vISSQN are always written; the deduction, other-retention, discount and
	/// retained-tax amounts are written only when they are non-zero.
	/// </summary>
	public class ISSQN
    {
		/// <summary>
		/// Base de cálculo do ISSQN.
		/// </summary>
		[XmlIgnore]
		public decimal vBC { get; set; }
		[XmlElement(ElementName = "vBC")]
		public string stringVBC
		{
			get { return vBC.ToString("F2", System.Globalization.CultureInfo.InvariantCulture); }
			set { vBC = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo); }
		}

		/// <summary>
		/// Alíquota utilizada para calcular o valor do ISSQN.
		/// </summary>
		[XmlIgnore]
		public decimal vAliq { get; set; }
		[XmlElement(ElementName = "vAliq")]
		public string stringVAliq
		{
			get { return vAliq.ToString("F2", System.Globalization.CultureInfo.InvariantCulture); }
			set { vAliq = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo); }
		}

		/// <summary>
		/// Valor do ISSQN.
		/// </summary>
		[XmlIgnore]
		public decimal vISSQN { get; set; }
		[XmlElement(ElementName = "vISSQN")]
		public string stringVISSQN
		{
			get { return vISSQN.ToString("F2", System.Globalization.CultureInfo.InvariantCulture); }
			set { vISSQN = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo); }
		}

		/// <summary>
		/// Código de município de ocorrência do fato gerador do ISSQN.
		/// </summary>
		[XmlElement(ElementName = "cMunFG")]
		public string cMunFG { get; set; }

		/// <summary>
		/// Lista dos serviços preatados.
		/// </summary>
		[XmlIgnore]
		public string cListServ { get; set; }
		/// <summary>
		/// Pass-through to cListServ, which is itself XmlIgnore, so this property alone supplies
		/// the cListServ element.
		/// </summary>
		[XmlElement(ElementName = "cListServ")]
		public string stringcListServ
		{
			get { return cListServ; }
			set { cListServ = value; }
		}

		/// <summary>
		/// Situação tributária do ISSQN.
		/// </summary>
		[XmlElement(ElementName = "cSitTrib")]
		public string cSitTrib { get; set; }

		/// <summary>
		/// Valor aceito pelo fisco.
		/// </summary>
		[XmlIgnore]
		public decimal vDeducao { get; set; }
		[XmlElement(ElementName = "vDeducao")]
		public string stringvDeducao
		{
			get
			{
				// A test for inequality with zero, so a negative value is still written, unlike
				// the greater-than-zero tests in Vol.
				if (vDeducao != 0)
					return vDeducao.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
				else
					return null;
			}
			set { vDeducao = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo); }
		}

		/// <summary>
		/// Valor de outras retenções.
		/// </summary>
		[XmlIgnore]
		public decimal vOutro { get; set; }
		[XmlElement(ElementName = "vOutro")]
		public string stringvOutro
		{
			get
			{
				if (vOutro != 0)
					return vOutro.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
				else
					return null;
			}
			set { vOutro = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo); }
		}

		/// <summary>
		/// Unconditional discount, omitted when zero in the same way as vDeducao.
		/// </summary>
		[XmlIgnore]
		public decimal vDescIncond { get; set; }
		[XmlElement(ElementName = "vDescIncond")]
		public string stringvDescIncond
		{
			get
			{
				if (vDescIncond != 0)
					return vDescIncond.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
				else
					return null;
			}
			set { vDescIncond = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo); }
		}

		/// <summary>
		/// Conditional discount, omitted when zero in the same way as vDeducao.
		/// </summary>
		[XmlIgnore]
		public decimal vDescCond { get; set; }
		[XmlElement(ElementName = "vDescCond")]
		public string stringvDescCond
		{
			get
			{
				if (vDescCond != 0)
					return vDescCond.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
				else
					return null;
			}
			set { vDescCond = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo); }
		}

		/// <summary>
		/// Valor retido do imposto.
		/// </summary>
		[XmlIgnore]
		public decimal vISSRet { get; set; }
		[XmlElement(ElementName = "vISSRet")]
		public string stringvISSRet
		{
			get
			{
				if (vISSRet != 0)
					return vISSRet.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
				else
					return null;
			}
			set { vISSRet = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo); }
		}

		/// <summary>
		/// Indica se a nota é exigível ou não.
		/// </summary>
		[XmlElement(ElementName = "indISS")]
		public string indISS { get; set; }

		/// <summary>
		/// Código do serviço paga a prefeitura, de acordo com a LC 116.
		/// </summary>
		[XmlElement(ElementName = "cServico")]
		public string cServico { get; set; }

		/// <summary>
		/// Código do município na lista de serviços.
		/// </summary>
		[XmlIgnore]
		public int cMun { get; set; }
		[XmlElement(ElementName = "cMun")]
		public string stringcMun
		{
			get
			{
				if (cMun != 0)
					return cMun.ToString();
				else
					return null;
			}
			// Convert.ToInt32 turns null into 0, which then omits the element on output; text that
			// is not a number throws.
			set { cMun = Convert.ToInt32(value); }
		}

		/// <summary>
		/// Código do país onde o serviço foi prestado da lista de serviços.
		/// </summary>
		[XmlIgnore]
		public int cPais { get; set; }
		[XmlElement(ElementName = "cPais")]
		public string stringcPais
		{
			get
			{
				if (cPais != 0)
					return cPais.ToString();
				else
					return null;
			}
			set { cPais = Convert.ToInt32(value); }
		}

		/// <summary>
		/// Número do processo judicial ou administrativo de suspenção da exigibilidade.
		/// </summary>
		[XmlElement(ElementName = "nProcesso")]
		public string nProcesso { get; set; }

		/// <summary>
		/// Indicador de incentivo fiscal.
		/// </summary>
		[XmlElement(ElementName = "indIncentivo")]
		public string indIncentivo { get; set; }
	}
}
