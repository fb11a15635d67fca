/*
 * Types for identifying previous documents. IdDocAnt holds a paper list and an electronic list.
 * IdDocAntEle holds one key and derives Serie and Numero from it. IdDocAntPap carries the paper
 * fields, with its date kept as a DateTime behind a string twin.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.
	InfCTeNormal.DocAnteriores
{
	public class IdDocAnt
	{
		[XmlElement(ElementName = "idDocAntPap")]
		public List<IdDocAntPap> IdDocAntPap { get; set; }

		[XmlElement(ElementName = "idDocAntEle")]
		public List<IdDocAntEle> IdentificacaoDocumentoAnteriorEletronico { get; set; }

		public static IdDocAnt Criar()
		{
			return new IdDocAnt();
		}

		public IdDocAnt ComIdentificacaoDocumentoAnteriorEletronico(
			List<IdDocAntEle> identificacaoDocumentoAnteriorEletronico)
		{
			// Stores the caller's list reference, so later changes to that list show up in the
			// serialized output.
			IdentificacaoDocumentoAnteriorEletronico = identificacaoDocumentoAnteriorEletronico;

			return this;
		}
	}

	public class IdDocAntEle
	{
		[XmlElement(ElementName = "chCTe")]
		public string ChaveCTe { get; set; }

		/// <summary>
		/// Serie and Numero are computed on each read from ChaveCTe through CopiarTexto, with
		/// arguments 22,3 and 25,9. XmlIgnore keeps both out of the XML, so they exist only in
		/// memory.
		/// </summary>
		[XmlIgnore] public string Serie => HelperString.CopiarTexto(ChaveCTe, 22, 3, true);

		[XmlIgnore] public string Numero => HelperString.CopiarTexto(ChaveCTe, 25, 9, true);

		public static IdDocAntEle Criar()
		{
			return new IdDocAntEle();
		}

		public IdDocAntEle ComChaveCTe(string chaveCTe)
		{
			ChaveCTe = chaveCTe.LimparEspacos();

			return this;
		}
	}

	public class IdDocAntPap
	{
		[XmlElement(ElementName = "tpDoc")]
		public string tpDoc { get; set; }

		[XmlElement(ElementName = "serie")]
		public string serie { get; set; }

		[XmlElement(ElementName = "subser")]
		public string subser { get; set; }

		[XmlElement(ElementName = "nDoc")]
		public string nDoc { get; set; }

		[XmlIgnore]
		public DateTime dEmi { get; set; }

		[XmlElement(ElementName = "dEmi")]
		public string stringdEmi
		{
			get
			{
				// An unset DateTime.MinValue yields null, which makes XmlSerializer leave out dEmi
				// entirely. Any other value is written as year-month-day, dropping the time.
				var result = dEmi == DateTime.MinValue
					? null
					: $"{dEmi:yyyy-MM-dd}";
				return result;
			}
			// Reading goes through FormatarData, passing '-', the separator the getter writes.
			set => dEmi = FormatoDataHora.FormatarData(value, '-');
		}
	}
}
