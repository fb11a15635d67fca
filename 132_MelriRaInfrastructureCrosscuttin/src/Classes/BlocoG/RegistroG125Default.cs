/*
 * Models the optional G125 record for one movement of the good or component in COD_IND_BEM, with
 * its ICMS amounts and installment data, and owns a list of G130 children. Children are made with
 * CriarRegistroG130 and join the list only through AdicionarRegistroG130, and Contador adds their
 * counts to this record's own. Layout formats the fields in a fixed order, and reading COD_IND_BEM
 * and DT_MOV there appends messages to Erros when they are missing.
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
	public class RegistroG125Default : Registro, IRegistroG125
	{
		/// <summary>
		/// Construtor
		/// </summary>
		public RegistroG125Default()
		{
			_registroG130 = new List<IRegistroG130>();
		}

		private string _codIndBem;
		private DateTime _dtMov;
		private readonly List<IRegistroG130> _registroG130;

		public override TipoDeOcorrencia Ocorrencia { get { return TipoDeOcorrencia.Opcional; } }
		public override string REG { get { return "G125"; } }
		public virtual string COD_IND_BEM
		{
			get
			{
				// Null, empty and whitespace-only codes all count as missing, but the raw value is
				// still returned.
				if (string.IsNullOrWhiteSpace(_codIndBem))
					Erros.Add("Campo Código do bem ou componente não foi informado.");
				return _codIndBem;
			}
			set { _codIndBem = value; }
		}
		public virtual DateTime DT_MOV
		{
			get
			{
				// A default DateTime means the date was never set.
				if (_dtMov.Date == DateTime.MinValue.Date)
					Erros.Add("Campo Data da movimentação não foi informado.");
				return _dtMov;
			}
			set { _dtMov = value; }
		}
		public virtual TipoDeMovimentacaoDoBem TIPO_MOV { get; set; }
		public virtual decimal VL_IMOB_ICMS_OP { get; set; }
		public virtual decimal VL_IMOB_ICMS_ST { get; set; }
		public virtual decimal VL_IMOB_ICMS_FRT { get; set; }
		public virtual decimal VL_IMOB_ICMS_DIF { get; set; }
		public virtual int? NUM_PARC { get; set; }
		public virtual decimal VL_PARC_PASS { get; set; }
		public virtual List<IRegistroG130> RegistroG130 => _registroG130.ToListEmptyWhenNull();
		public virtual IRegistroG130 CriarRegistroG130() => new RegistroG130Default();
		public virtual void AdicionarRegistroG130(IRegistroG130 registroG130) => _registroG130.Add(registroG130);

		public override string Layout()
		{
			var retorno = string.Empty +
				REG.FormatarAlfanumericoSpedFiscal(4, true, true) +
				COD_IND_BEM.FormatarAlfanumericoSpedFiscal(60, true, true) +
				DT_MOV.FormatarDataSpedFiscal() +
				TIPO_MOV.RetornarDescricao().FormatarAlfanumericoSpedFiscal(2, true, true) +
				VL_IMOB_ICMS_OP.FormatarNumericoSpedFiscal(0, 2, true) +
				VL_IMOB_ICMS_ST.FormatarNumericoSpedFiscal(0, 2, true) +
				VL_IMOB_ICMS_FRT.FormatarNumericoSpedFiscal(0, 2, true) +
				VL_IMOB_ICMS_DIF.FormatarNumericoSpedFiscal(0, 2, true) +
				NUM_PARC.FormatarNumericoSpedFiscal(3) +
				VL_PARC_PASS.FormatarNumericoSpedFiscal(0, 2, true) +
				Formatos.Delimitador;

			return retorno.Trim();
		}

		/// <summary>
		/// The null-conditional and Sum give zero extra lines when there are no G130 children.
		/// </summary>
		public override int Contador => base.Contador + (_registroG130?.Sum(r => r.Contador) ?? 0);
	}
}
