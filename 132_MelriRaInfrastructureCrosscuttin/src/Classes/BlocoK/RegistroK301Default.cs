/*
 * Models a K301 child of K300: COD_ITEM with argument 60 and QTD formatted with arguments 0 and 6.
 * Layout emits them as a single delimited, trimmed line, without any validation.
 */
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoK;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoK
{
	public class RegistroK301Default : Registro, IRegistroK301
	{
		public override string REG => "K301";
		public override TipoDeOcorrencia Ocorrencia => TipoDeOcorrencia.Opcional;
		public string COD_ITEM { get; set; }
		public decimal QTD { get; set; }

		public override string Layout()
		{
			return (string.Empty
				+ REG.FormatarAlfanumericoSpedFiscal(4)
				+ COD_ITEM.FormatarAlfanumericoSpedFiscal(60)
				+ QTD.FormatarNumericoSpedFiscal(0, 6)
				+ Formatos.Delimitador).Trim();
		}
	}
}
