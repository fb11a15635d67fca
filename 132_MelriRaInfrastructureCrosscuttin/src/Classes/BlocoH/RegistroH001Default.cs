/*
 * Models the H001 record and the H005 records beneath it; Contador adds every child's count to the
 * base count. IND_MOV is derived from that total, and BlocoHDefault.CriarRegistroH990 copies
 * RegistroH001.Contador into QTD_LIN_H, so every H005 must be added before that call.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoH;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoH
{
	/// <summary>
	/// H001: Abertura do Bloco H
	/// </summary>
	public class RegistroH001Default : Registro, IRegistroH001
	{
		public RegistroH001Default()
		{
			RegistroH005 = new List<IRegistroH005>();
		}

		public override TipoDeOcorrencia Ocorrencia => TipoDeOcorrencia.Obrigatorio;
		public override string REG => "H001";

		/// <summary>
		/// Any Contador above 1 selects BlocoComDadosInformados, so this flag only reflects H005
		/// children that were added before it is read.
		/// </summary>
		public IndicadorDeMovimento IND_MOV
		{
			get
			{
				return Contador > 1
					? IndicadorDeMovimento.BlocoComDadosInformados
					: IndicadorDeMovimento.BlocoSemDadosInformados;
			}
		}


		public virtual List<IRegistroH005> RegistroH005 { get; set; }

		/// <summary>
		/// Returns a new instance that is not attached; it is neither kept nor counted until it is
		/// passed to AdicionarRegistroH005.
		/// </summary>
		public virtual IRegistroH005 CriarRegistroH005()
		{
			return new RegistroH005Default();
		}

		public virtual void AdicionarRegistroH005(IRegistroH005 registroH005)
		{
			RegistroH005.Add(registroH005);
		}

		public override string Layout()
		{
			return (string.Empty
				+ REG.FormatarAlfanumericoSpedFiscal(4)
				+ ((int)IND_MOV).ToString(CultureInfo.InvariantCulture).FormatarAlfanumericoSpedFiscal(1)
				+ Types.Formatos.Delimitador).Trim();
		}

		public override int Contador => base.Contador + (RegistroH005?.Sum(r => r.Contador) ?? 0);
	}
}
