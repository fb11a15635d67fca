/*
 * Models the K280 record as plain settable fields with no validation and no children, which Layout
 * renders into one delimited line.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoK;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoK
{
	public class RegistroK280Default : Registro, IRegistroK280
	{
		public override string REG => "K280";
		public override TipoDeOcorrencia Ocorrencia => TipoDeOcorrencia.Opcional;
		public DateTime DT_EST { get; set; }
		public string COD_ITEM { get; set; }
		public decimal QTD_COR_POS { get; set; }
		public decimal QTD_COR_NEG { get; set; }
		public int IND_EST { get; set; }
		public string COD_PART { get; set; }

		public override string Layout()
		{
			// Fields are written in declaration order: REG with 4, DT_EST as a date, COD_ITEM and
			// COD_PART with 60, both quantities with arguments 0 and 3, and IND_EST with 1. The
			// closing delimiter follows, then a Trim.
			return (string.Empty
				+ REG.FormatarAlfanumericoSpedFiscal(4)
				+ DT_EST.FormatarDataSpedFiscal()
				+ COD_ITEM.FormatarAlfanumericoSpedFiscal(60)
				+ QTD_COR_POS.FormatarNumericoSpedFiscal(0, 3)
				+ QTD_COR_NEG.FormatarNumericoSpedFiscal(0, 3)
				+ IND_EST.FormatarAlfanumericoSpedFiscal(1)
				+ COD_PART.FormatarAlfanumericoSpedFiscal(60)
				+ Formatos.Delimitador).Trim();
		}
	}
}
