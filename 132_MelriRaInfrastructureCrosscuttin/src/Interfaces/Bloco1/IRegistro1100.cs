/*
 * Declares record 1100, with eleven fields at positions 02 to 12, plus its list of 1105 children.
 * DT_RE and DT_CHC are nullable, so they can stay without a date, while DT_DE and DT_AVB always
 * hold one. IND_DOC, NAT_EXP and TP_CHC take aliased types rather than strings.
 */
using System;
using System.Collections.Generic;
using TTipoConhecimentoEmbarque = MelriRa.Infrastructure.Crosscutting.Interfaces.TipoConhecimentoEmbarque;
using TTipoDocumentoExportacao = MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types.DocumentoExportacao;
using TTipoNaturezaExportacao = MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types.NaturezaExportacao;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco1
{
	public interface IRegistro1100 : File.IRegistro
	{
		//02
		TTipoDocumentoExportacao IND_DOC { get; set; }
		//03
		String NRO_DE { get; set; }
		//04
		DateTime DT_DE { get; set; }
		//05
		TTipoNaturezaExportacao NAT_EXP { get; set; }
		//06
		String NRO_RE { get; set; }
		//07
		DateTime? DT_RE { get; set; }
		//08
		String CHC_EMB { get; set; }
		//09
		DateTime? DT_CHC { get; set; }
		//10
		DateTime DT_AVB { get; set; }
		//11
		TTipoConhecimentoEmbarque TP_CHC { get; set; }
		//12
		int PAIS { get; set; }

		/// <summary>
		/// The setter lets a caller replace the whole list, so code walking it should read the
		/// property again rather than keep an earlier reference.
		/// </summary>
		List<IRegistro1105> Registro1105 { get; set; }

		IRegistro1105 CriarRegistro1105();
		void AdicionarRegistro1105(IRegistro1105 registro1105);
	}
}
