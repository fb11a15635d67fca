/*
 * Builds the G001 opening record of block G. Its movement flag and line count both depend on the
 * optional G110 child created through CriarRegistroG110, and Layout emits REG and the flag as one
 * delimited line.
 */
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoG;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using System.Globalization;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoG
{
	public class RegistroG001Default : Registro, IRegistroG001
	{
		public override TipoDeOcorrencia Ocorrencia { get { return TipoDeOcorrencia.Obrigatorio; } }
		public override string REG { get { return "G001"; } }
		public IndicadorDeMovimento IND_MOV
		{
			get
			{
				// Contador includes the G110 subtree, so a total above one is taken as the block
				// carrying data; without G110, only base.Contador decides the flag.
				if (Contador > 1)
					return IndicadorDeMovimento.BlocoComDadosInformados;

				return IndicadorDeMovimento.BlocoSemDadosInformados;
			}
		}

		public virtual IRegistroG110 RegistroG110 { get; set; }
		/// <summary>
		/// The null-conditional keeps the count at base.Contador when CriarRegistroG110 was never
		/// called.
		/// </summary>
		public override int Contador => base.Contador + (RegistroG110?.Contador ?? 0);

		public virtual IRegistroG110 CriarRegistroG110()
		{
			RegistroG110 = new RegistroG110Default();
			return RegistroG110;
		}

		public override string Layout()
		{
			var retorno = string.Empty +
				REG.FormatarAlfanumericoSpedFiscal(4, true, true) +
				((int)IND_MOV).ToString(CultureInfo.InvariantCulture).FormatarAlfanumericoSpedFiscal(1, true, true) +
				Formatos.Delimitador;

			return retorno.Trim();
		}
	}
}
