/*
 * Models the H020 record with an item's ICMS situation code, base and amount. It logs a negative
 * base or amount into Erros when read and emits the fields as one delimited line.
 */
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoH;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoH
{
	public class RegistroH020Default : Registro, IRegistroH020
	{
		public override TipoDeOcorrencia Ocorrencia { get { return TipoDeOcorrencia.Opcional; } }
		public override string REG { get { return "H020"; } }
		public virtual int CST_ICMS { get; set; }

		private decimal _bcIcms;
		private decimal _vlIcms;

		public virtual decimal BC_ICMS
		{
			get
			{
				// A negative base is recorded as an error but is still formatted into the line.
				if (_bcIcms < 0) Erros.Add("Campo Valor da base de cálculo do ICMS inválido.");
				return _bcIcms;
			}
			set { _bcIcms = value; }
		}
		public virtual decimal VL_ICMS
		{
			get
			{
				if (_vlIcms < 0) Erros.Add("Campo Valor do ICMS inválido.");
				return _vlIcms;
			}
			set { _vlIcms = value; }
		}

		public override string Layout()
		{
			var retorno = string.Empty +
				REG.FormatarAlfanumericoSpedFiscal(4, true, true) +
				CST_ICMS.FormatarAlfanumericoSpedFiscal(3, Direcao.Esquerda, '0') +
				BC_ICMS.FormatarNumericoSpedFiscal(0, 2, true) +
				VL_ICMS.FormatarNumericoSpedFiscal(0, 2, true) +
				Formatos.Delimitador;

			return retorno.Trim();

		}
	}
}
