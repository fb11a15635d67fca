using System.Collections.Generic;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.X01
{
	/// <summary>
	/// Informações de transporte.
	/// </summary>
	public class Transp
	{
		/// <summary>
		/// Trailer and volume lists start empty so callers can append directly; empty lists write
		/// no elements.
		/// </summary>
		public Transp()
		{
			this.Reboque = new List<Reboque>();
			this.Vol = new List<Vol>();
		}

		/// <summary>
		/// Modalidade do frete que será utilizado neste transporte.
		/// </summary>
		[XmlElement(ElementName = "modFrete")]
		public int modFrete { get; set; }

		/// <summary>
		/// Dados da transportadora.
		/// </summary>
		[XmlElement(ElementName = "transporta")]
		public Transporta transporta { get; set; }

		/// <summary>
		/// Dados do retorno da transportadora.
		/// </summary>
		[XmlElement(ElementName = "retTransp")]
		public RetTransp retTransp { get; set; }

		/// <summary>
		/// Dados do veículo.
		/// </summary>
		[XmlElement(ElementName = "veicTransp")]
		public VeicTransp veicTransp { get; set; }

		/// <summary>
		/// Controle dos reboques que serão utilizados neste transporte.
		/// </summary>
		[XmlElement(ElementName = "reboque")]
		public List<Reboque> Reboque { get; set; }

		/// <summary>
		/// Controle dos volumes com lacres.
		/// </summary>
		[XmlElement(ElementName = "vol")]
		public List<Vol> Vol { get; set; }
	}

	/// <summary>
	/// Controle das transportadoras
	/// </summary>
	public class Transporta
	{
		/// <summary>
		/// Backing fields let CNPJ and CPF clear each other, and let IE turn an empty string into
		/// null.
		/// </summary>
		string _CNPJ;
		string _CPF;
		string _IE;

		/// <summary>
		/// CNPJ da transportadora.
		/// </summary>
		[XmlElement(ElementName = "CNPJ")]
		public string CNPJ
		{
			get { return _CNPJ; }
			// Setting a non-empty CNPJ clears CPF, so at most one of the two identifiers is ever
			// serialized.
			set
			{
				_CNPJ = value;
				// A null or empty CNPJ leaves CPF untouched, so clearing one identifier never
				// wipes the other.
				if (!string.IsNullOrEmpty(value))
					CPF = null;
			}
		}

		/// <summary>
		/// CPF da transportadora.
		/// </summary>
		[XmlElement(ElementName = "CPF")]
		public string CPF
		{
			get { return _CPF; }
			set
			{
				// Mirror of the CNPJ setter; the nested set to null does not recurse further
				// because null fails the emptiness check.
				_CPF = value;
				if (!string.IsNullOrEmpty(value))
					CNPJ = null;
			}
		}

		/// <summary>
		/// Nome da transportadora.
		/// </summary>
		[XmlElement(ElementName = "xNome")]
		public string xNome { get; set; }

		/// <summary>
		/// Inscrição stadual.
		/// </summary>
		[XmlElement(ElementName = "IE")]
		public string IE
		{
			get
			{
				// An empty IE is returned as null so the serializer omits the element instead of
				// writing an empty IE tag.
				if(!string.IsNullOrEmpty(_IE))
					return _IE;
				else
					return null;
			}
			set { _IE = value; }
		}

		/// <summary>
		/// Endereço da transportadora.
		/// </summary>
		[XmlElement(ElementName = "xEnder")]
		public string xEnder { get; set; }

		/// <summary>
		/// Munícipio onde fica a transportadora.
		/// </summary>
		[XmlElement(ElementName = "xMun")]
		public string xMun { get; set; }

		/// <summary>
		/// Estado onde fica a transportadora.
		/// </summary>
		[XmlElement(ElementName = "UF")]
		public string UF { get; set; }
	}

	/// <summary>
	/// Informações do veículo que irá transportar as mercadorias.
	/// </summary>
	public class VeicTransp
	{
		/// <summary>
		/// Placa do veículo.
		/// </summary>
		[XmlElement(ElementName = "placa")]
		public string placa { get; set; }

		/// <summary>
		/// Estado onde o veículo está cadastrado.
		/// </summary>
		[XmlElement(ElementName = "UF")]
		public string UF { get; set; }

		/// <summary>
		/// RNTC do veículo.
		/// </summary>
		[XmlElement(ElementName = "RNTC")]
		public string RNTC { get; set; }
	}

	/// <summary>
	/// Dados do reboque.
	/// </summary>
	public class Reboque
	{
		/// <summary>
		/// Placa do reboque.
		/// </summary>
		[XmlElement(ElementName = "placa")]
		public string placa { get; set; }

		/// <summary>
		/// Estado onde o reboque está cadastrado.
		/// </summary>
		[XmlElement(ElementName = "UF")]
		public string UF { get; set; }

		/// <summary>
		/// RNTC do reboque.
		/// </summary>
		[XmlElement(ElementName = "RNTC")]
		public string RNTC { get; set; }

		/// <summary>
		/// Identificador do vagão.
		/// </summary>
		[XmlElement(ElementName = "vagao")]
		public string vagao { get; set; }

		/// <summary>
		/// Identificador da balsa.
		/// </summary>
		[XmlElement(ElementName = "balsa")]
		public string balsa { get; set; }
	}

	/// <summary>
	/// Identifica os volumes de um grupo de produtos.
	/// </summary>
	public class Vol
	{
		/// <summary>
		/// The seal list starts empty so seals can be added without a null check.
		/// </summary>
		public Vol()
		{
			this.Lacres = new List<Lacres>();
		}

		/// <summary>
		/// Quantidade de volumes transportados.
		/// </summary>
		[XmlIgnore]
		public int qVol { get; set; }
		[XmlElement(ElementName = "qVol")]
		public string StringQVol
		{
			get
			{
				// A zero or negative count returns null, which leaves qVol out of the XML
				// entirely.
				if (qVol > 0)
					return qVol.ToString();
				else
					return null;
			}
			// int.Parse throws on empty or non-numeric text, so any qVol element that is present
			// must hold digits.
			set { qVol = int.Parse(value); }
		}

		/// <summary>
		/// Espécie do volume.
		/// </summary>
		[XmlElement(ElementName = "esp")]
		public string esp { get; set; }

		/// <summary>
		/// Marca dos volumes.
		/// </summary>
		[XmlElement(ElementName = "marca")]
		public string marca { get; set; }

		/// <summary>
		/// Número do volume.
		/// </summary>
		[XmlElement(ElementName = "nVol")]
		public string nVol { get; set; }

		/// <summary>
		/// Peso líquido do volume.
		/// </summary>
		[XmlIgnore]
		public decimal pesoL { get; set; }
		[XmlElement(ElementName = "pesoL")]
		public string stringPesoL
		{
			get
			{
				// Weights are written with three decimals, so 12.5 becomes "12.500"; a zero or
				// negative weight omits the element.
				if (pesoL > 0)
					return pesoL.ToString("F3", System.Globalization.CultureInfo.InvariantCulture);
				else
					return null;
			}
			set { pesoL = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo); }
		}

		/// <summary>
		/// Peso bruto dos volumes.
		/// </summary>
		[XmlIgnore]
		public decimal pesoB { get; set; }
		[XmlElement(ElementName = "pesoB")]
		public string stringPesoB
		{
			get
			{
				if (pesoB > 0)
					return pesoB.ToString("F3", System.Globalization.CultureInfo.InvariantCulture);
				else
					return null;
			}
			set { pesoB = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo); }
		}

		/// <summary>
		/// Número dos lacres do volume.
		/// </summary>
		[XmlElement(ElementName = "lacres")]
		public List<Lacres> Lacres { get; set; }
	}

	/// <summary>
	/// Dados dos lacres.
	/// </summary>
	public class Lacres
	{
		/// <summary>
		/// Número dos lacres.
		/// </summary>
		[XmlElement(ElementName = "nLacre")]
		public string nLacre { get; set; }
	}

	/// <summary>
	/// Dados do retorno do transporte.
	/// </summary>
	public class RetTransp
	{
		/// <summary>
		/// Valor do serviço.
		/// </summary>
		[XmlIgnore]
		public double vServ { get; set; }
		/// <summary>
		/// RetTransp keeps its values as double rather than decimal; F2 rounds them on output, so
		/// 10.005 may not come out as expected.
		/// </summary>
		[XmlElement(ElementName = "vServ")]
		public string stringVServ
		{
			get { return vServ.ToString("F2", System.Globalization.CultureInfo.InvariantCulture); }
			set { vServ = double.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo); }
		}

		/// <summary>
		/// BC da retenção do ICMS.
		/// </summary>
		[XmlIgnore]
		public double vBCRet { get; set; }
		[XmlElement(ElementName = "vBCRet")]
		public string stringVBCRet
		{
			get { return vBCRet.ToString("F2", System.Globalization.CultureInfo.InvariantCulture); }
			set { vBCRet = double.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo); }
		}

		/// <summary>
		/// Alíquota de retenção do ICMS.
		/// </summary>
		[XmlIgnore]
		public double pICMSRet { get; set; }
		[XmlElement(ElementName = "pICMSRet")]
		public string stringPICMSRet
		{
			get { return pICMSRet.ToString("F2", System.Globalization.CultureInfo.InvariantCulture); }
			set { pICMSRet = double.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo); }
		}

		/// <summary>
		/// Valor do ICMS retido.
		/// </summary>
		[XmlIgnore]
		public double vICMSRet { get; set; }
		[XmlElement(ElementName = "vICMSRet")]
		public string stringVICMSRet
		{
			get { return vICMSRet.ToString("F2", System.Globalization.CultureInfo.InvariantCulture); }
			set { vICMSRet = double.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo); }
		}

		/// <summary>
		/// CFOP do transporte.
		/// </summary>
		[XmlElement(ElementName = "CFOP")]
		public int CFOP { get; set; }

		/// <summary>
		/// Código do município da ocorrência do fato gerador do ICMS do transporte.
		/// </summary>
		[XmlElement(ElementName = "cMunFG")]
		public int cMunFG { get; set; }
	}
}
