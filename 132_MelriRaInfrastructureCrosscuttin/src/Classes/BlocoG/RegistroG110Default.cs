/*
 * Models the G110 record, which carries the period dates and ICMS values and derives the exit
 * participation index and the appropriated ICMS from them. G125 children are built with
 * CriarRegistroG125 and attached with AdicionarRegistroG125, and Contador sums their counts onto
 * this record's own. Layout reads each field once, in a fixed field order, so the date getters log
 * missing values into Erros while the line is being built.
 */
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoG;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoG
{
	public class RegistroG110Default : Registro, IRegistroG110
	{
		/// <summary>
		/// Construtor
		/// </summary>
		public RegistroG110Default()
		{
			_registroG125 = new List<IRegistroG125>();
		}

		/// <summary>
		/// Scale of IND_PER_SAI, used both when rounding it and when formatting it in Layout.
		/// </summary>
		private const int CasasDecimaisDoIndiceDeParticipacao = 8;

		private DateTime _dtIni;
		private DateTime _dtFin;
		private readonly List<IRegistroG125> _registroG125;

		public override TipoDeOcorrencia Ocorrencia { get { return TipoDeOcorrencia.Obrigatorio; } }
		public override string REG { get { return "G110"; } }
		public virtual DateTime DT_INI
		{
			get
			{
				// An unset DateTime equals MinValue, so this flags a missing date; each read adds
				// another message.
				if (_dtIni.Date == DateTime.MinValue.Date)
					Erros.Add("Campo Data inicial não foi informado.");
				return _dtIni;
			}
			set { _dtIni = value; }
		}
		public virtual DateTime DT_FIN
		{
			get
			{
				if (_dtFin.Date == DateTime.MinValue.Date)
					Erros.Add("Campo Data final não foi informado.");
				return _dtFin;
			}
			set { _dtFin = value; }
		}
		public virtual decimal SALDO_IN_ICMS { get; set; }
		public virtual decimal SOM_PARC { get; set; }
		public virtual decimal VL_TRIB_EXP { get; set; }
		public virtual decimal VL_TOTAL { get; set; }
		public virtual decimal IND_PER_SAI
		{
			get
			{
				// A zero VL_TOTAL yields 0 instead of dividing by zero; for example, 300 / 900
				// gives 0.33333333.
				return VL_TOTAL == 0 ? 0 : Math.Round(VL_TRIB_EXP / VL_TOTAL, CasasDecimaisDoIndiceDeParticipacao, MidpointRounding.AwayFromZero);
			}
		}
		/// <summary>
		/// Uses the already rounded index: SOM_PARC 1200 times 0.33333333 is 399.999996, which
		/// rounds to 400.00.
		/// </summary>
		public virtual decimal ICMS_APROP => Math.Round(SOM_PARC * IND_PER_SAI, 2, MidpointRounding.AwayFromZero);
		public virtual decimal SOM_ICMS_OC { get; set; }
		public virtual List<IRegistroG125> RegistroG125 => _registroG125.ToListEmptyWhenNull();
		/// <summary>
		/// Returns a detached instance, which is not counted or written until it is passed to
		/// AdicionarRegistroG125.
		/// </summary>
		public virtual IRegistroG125 CriarRegistroG125() => new RegistroG125Default();
		public virtual void AdicionarRegistroG125(IRegistroG125 registroG125) => _registroG125.Add(registroG125);

		public override string Layout()
		{
			var retorno = string.Empty +
				REG.FormatarAlfanumericoSpedFiscal(4, true, true) +
				DT_INI.FormatarDataSpedFiscal() +
				DT_FIN.FormatarDataSpedFiscal() +
				SALDO_IN_ICMS.FormatarNumericoSpedFiscal(0, 2, true) +
				SOM_PARC.FormatarNumericoSpedFiscal(0, 2, true) +
				VL_TRIB_EXP.FormatarNumericoSpedFiscal(0, 2, true) +
				VL_TOTAL.FormatarNumericoSpedFiscal(0, 2, true) +
				IND_PER_SAI.FormatarNumericoSpedFiscal(0, CasasDecimaisDoIndiceDeParticipacao, true) +
				ICMS_APROP.FormatarNumericoSpedFiscal(0, 2, true) +
				SOM_ICMS_OC.FormatarNumericoSpedFiscal(0, 2, true) +
				Formatos.Delimitador;

			return retorno.Trim();
		}

		public override int Contador => base.Contador + (_registroG125?.Sum(r => r.Contador) ?? 0);
	}
}
