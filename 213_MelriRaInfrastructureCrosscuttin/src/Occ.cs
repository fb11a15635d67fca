/*
 * Collection orders for road transport. Occ is built with Criar and chained Com calls and nests an
 * EmiOcc, which is built the same way. The issue date is kept as a DateTime behind XmlIgnore and
 * reaches the XML only through the stringdEmi twin, which writes date-only text and leaves the
 * element out when unset.
 */
using System;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.
	InfCTeNormal.InfModals.Rodoviarios
{
	public class EmiOcc
	{
		[XmlElement(ElementName = "CNPJ")]
		public string Cnpj { get; set; }

		[XmlElement(ElementName = "cInt")]
		public string CodigoInterno { get; set; }

		[XmlElement(ElementName = "IE")]
		public string Ie { get; set; }

		[XmlElement(ElementName = "UF")]
		public string Uf { get; set; }

		[XmlElement(ElementName = "fone")] public string Telefone { get; set; }

		public static EmiOcc Criar()
		{
			return new EmiOcc();
		}

		public EmiOcc ComCnpj(string cnpj)
		{
			// Cnpj and Uf are stored as given, while the other setters pass their input through
			// LimparEspacos.
			Cnpj = cnpj;

			return this;
		}

		public EmiOcc ComCodigoInterno(string codigoInterno)
		{
			CodigoInterno = codigoInterno.LimparEspacos();

			return this;
		}

		public EmiOcc ComIe(string ie)
		{
			Ie = ie.LimparEspacos();

			return this;
		}

		public EmiOcc ComUf(string uf)
		{
			Uf = uf;

			return this;
		}

		public EmiOcc ComTelefone(string telefone)
		{
			Telefone = telefone.LimparEspacos();

			return this;
		}
	}

	public class Occ
	{
		[XmlElement(ElementName = "serie")]
		public string Serie { get; set; }

		/// <summary>
		/// An int, so nOcc is always written, as 0 if never set.
		/// </summary>
		[XmlElement(ElementName = "nOcc")]
		public int NumeroOrdemColeta { get; set; }

		[XmlIgnore] public DateTime DataEmissao { get; set; }

		[XmlElement(ElementName = "dEmi")]
		public string stringdEmi
		{
			get
			{
				// DataEmissao at its default MinValue gives null, so the dEmi element is left out.
				var result = DataEmissao == DateTime.MinValue
					? null
					: $"{DataEmissao:yyyy-MM-dd}";
				return result;
			}

			set => DataEmissao = FormatoDataHora.FormatarData(value, '-');
		}

		[XmlElement(ElementName = "emiOcc")]
		public EmiOcc EmissaoOrdemColeta { get; set; }

		public static Occ Criar()
		{
			return new Occ();
		}

		public Occ ComSerie(string serie)
		{
			Serie = serie.LimparEspacos();

			return this;
		}

		public Occ ComNumeroOrdemColeta(int numeroOrdemColeta)
		{
			NumeroOrdemColeta = numeroOrdemColeta;

			return this;
		}

		public Occ ComDataEmissao(DateTime dataEmissao)
		{
			DataEmissao = dataEmissao;

			return this;
		}

		/// <summary>
		/// Stores the reference, so later changes to the passed EmiOcc appear in the output; null
		/// leaves emiOcc out.
		/// </summary>
		public Occ ComEmissaoOrdemColeta(EmiOcc emissaoOrdemColeta)
		{
			EmissaoOrdemColeta = emissaoOrdemColeta;

			return this;
		}
	}
}
