/*
 * XML mapping for the per-mode blocks of a normal document. Each mode class derives from the empty
 * abstract Modal, so one reference can hold any of them, and nested types come from the
 * mode-specific namespaces. Values that need fixed text use a typed XmlIgnore property plus a
 * string twin, where the getter formats and the setter parses. Only Rodo offers a Criar-plus-Com
 * builder.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.InfCTeNormal.InfModals.Aereos;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.InfCTeNormal.InfModals.Aquaviarios;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.InfCTeNormal.InfModals.Ferroviarios;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.InfCTeNormal.InfModals.Multimodals;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.InfCTeNormal.InfModals.Rodoviarios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.
	InfCTeNormal.InfModals
{
	/// <summary>
	/// Air mode: references NatCarga, Tarifa and a list of Peri from the air namespace. dPrevAereo
	/// is written as a date only and left out when unset.
	/// </summary>
	public class Aereo : Modal
	{
		[XmlElement(ElementName = "nMinu")] public string nMinu { get; set; }

		[XmlElement(ElementName = "nOCA")] public string nOCA { get; set; }

		[XmlIgnore]
		public DateTime dPrevAereo { get; set; }

		[XmlElement(ElementName = "dPrevAereo")]
		public string stringdPrevAereo
		{
			get
			{
				var result = dPrevAereo == DateTime.MinValue
					? null
					: $"{dPrevAereo:yyyy-MM-dd}";
				return result;
			}
			set => dPrevAereo = FormatoDataHora.FormatarData(value, '-');
		}

		[XmlElement(ElementName = "natCarga")] public NatCarga NatCarga { get; set; }

		[XmlElement(ElementName = "tarifa")] public Tarifa Tarifa { get; set; }

		[XmlElement(ElementName = "peri")] public List<Peri> Peri { get; set; }
	}

	public class Aquav : Modal
	{
		[XmlIgnore]
		public decimal vPrest { get; set; }

		[XmlElement(ElementName = "vPrest")]
		public string stringvPrest
		{
			// Unlike Duto.vTar, these amounts are always written, so an unset vPrest becomes
			// "0.00".
			get => vPrest.ToString("F2", CultureInfo.InvariantCulture);
			set => vPrest = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
		}

		[XmlIgnore]
		public decimal vAFRMM { get; set; }

		[XmlElement(ElementName = "vAFRMM")]
		public string stringvAFRMM
		{
			get => vAFRMM.ToString("F2", CultureInfo.InvariantCulture);
			set => vAFRMM = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
		}

		[XmlElement(ElementName = "xNavio")] public string xNavio { get; set; }

		/// <summary>
		/// Each Balsa and DetCont item becomes one repeated element, and a null list writes
		/// nothing.
		/// </summary>
		[XmlElement(ElementName = "balsa")] public List<Balsa> balsa { get; set; }

		[XmlElement(ElementName = "nViag")] public string nViag { get; set; }

		[XmlElement(ElementName = "direc")] public string direc { get; set; }

		[XmlElement(ElementName = "irin")] public string irin { get; set; }

		[XmlElement(ElementName = "detCont")] public List<DetCont> DetCont { get; set; }
	}

	/// <summary>
	/// Adds no members and serves only as the shared base type for the six mode classes.
	/// </summary>
	public abstract class Modal
	{
	}

	public class Duto : Modal
	{
		[XmlIgnore]
		public decimal vTar { get; set; }

		[XmlElement(ElementName = "vTar")]
		public string stringvTar
		{
			get
			{
				// Written only when positive, so a zero tariff leaves vTar out.
				var retorno = vTar > 0
					? vTar.ToString("F2", CultureInfo.InvariantCulture)
					: null;

				return retorno;
			}
			set => vTar = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
		}

		[XmlIgnore]
		public DateTime dIni { get; set; }

		[XmlElement(ElementName = "dIni")]
		public string stringdIni
		{
			get
			{
				var result = dIni == DateTime.MinValue
					? null
					: $"{dIni:yyyy-MM-dd}T{dIni:HH:mm:ss}{dIni:zzz}";
				return result;
			}
			// Parsed by FormatarDataHora with '-' inside the date, 'T' between date and time and
			// ':' inside the time, the same separators the getter writes.
			set => dIni = FormatoDataHora.FormatarDataHora(value, '-', 'T', ':');
		}

		[XmlIgnore]
		public DateTime dFim { get; set; }

		[XmlElement(ElementName = "dFim")]
		public string stringdFim
		{
			get
			{
				var result = dFim == DateTime.MinValue
					? null
					: $"{dFim:yyyy-MM-dd}T{dFim:HH:mm:ss}{dFim:zzz}";
				return result;
			}
			set => dFim = FormatoDataHora.FormatarDataHora(value, '-', 'T', ':');
		}
	}

	public class Ferrov : Modal
	{
		/// <summary>
		/// Value-type fields such as tpTraf and indNegociavel are always written, as 0 when unset.
		/// </summary>
		[XmlElement(ElementName = "tpTraf")] public int tpTraf { get; set; }

		[XmlElement(ElementName = "trafMut")] public TrafMut TrafMut { get; set; }

		[XmlElement(ElementName = "fluxo")] public string fluxo { get; set; }
	}

	public class Multimodal : Modal
	{
		[XmlElement(ElementName = "COTM")] public string COTM { get; set; }

		[XmlElement(ElementName = "indNegociavel")]
		public int indNegociavel { get; set; }

		[XmlElement(ElementName = "seg")] public SegMultiModal Seg { get; set; }
	}

	public class Rodo : Modal
	{
		[XmlElement(ElementName = "RNTRC")]
		public string Rntrc { get; set; }

		[XmlElement(ElementName = "occ")]
		public List<Occ> OrdemColeta { get; set; }

		/// <summary>
		/// The only mode class with a builder: Criar, then ComRntrc and ComOrdemColeta, each
		/// returning this.
		/// </summary>
		public static Rodo Criar()
		{
			return new Rodo();
		}

		public Rodo ComRntrc(string rntrc)
		{
			Rntrc = rntrc.LimparEspacos();

			return this;
		}

		public Rodo ComOrdemColeta(List<Occ> ordemColeta)
		{
			// Keeps the caller's list reference rather than a copy; null leaves no occ elements in
			// the output.
			OrdemColeta = ordemColeta;

			return this;
		}
	}
}
