/*
 * Models the K990 closing record, whose only field is a line total.
 */
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoK;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoK
{
	public class RegistroK990Default : Registro, IRegistroK990
	{
		private int _qtdLinK;

		public override TipoDeOcorrencia Ocorrencia => TipoDeOcorrencia.Obrigatorio;
		public override string REG => "K990";
		/// <summary>
		/// The getter adds this record's own Contador to the stored value, so setting 10 when
		/// Contador is 1 reads back 11; Layout emits that sum.
		/// </summary>
		public virtual int QTD_LIN_K { get { return _qtdLinK + Contador; } set { _qtdLinK = value; } }

		public override string Layout()
		{
			return (string.Empty
				+ REG.FormatarAlfanumericoSpedFiscal(4)
				+ QTD_LIN_K.FormatarAlfanumericoSpedFiscal(0)
				+ Formatos.Delimitador).Trim();
		}
	}
}
