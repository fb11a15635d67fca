/*
 * Produces the H990 closing line of block H, which reports a line count.
 */
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoH;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoH
{
	public class RegistroH990Default : Registro, IRegistroH990
	{
		private int _qtdLinH;

		public override TipoDeOcorrencia Ocorrencia { get { return TipoDeOcorrencia.Obrigatorio; } }
		public override string REG { get { return "H990"; } }
		public virtual int QTD_LIN_H
		{
			// The stored value is combined with this record's own Contador on every read, so
			// setting 10 reads back as 10 plus Contador, not as 10.
			get { return _qtdLinH + Contador; }
			set { _qtdLinH = value; }
		}

		public override string Layout()
		{
			var retorno = string.Empty +
				REG.FormatarAlfanumericoSpedFiscal(4, true, true) +
				QTD_LIN_H.FormatarAlfanumericoSpedFiscal(0) +
				Formatos.Delimitador;

			// Trim strips any surrounding whitespace from the assembled line.
			return retorno.Trim();
		}
	}
}
