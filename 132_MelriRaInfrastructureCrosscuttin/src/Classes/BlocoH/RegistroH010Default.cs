/*
 * Models the H010 item record, whose getters validate on read and append messages to Erros instead
 * of throwing. COD_PART is demanded only for the two ownership indicators that involve third
 * parties, and VL_ITEM_IR is written only when present. H020 children go into a public list
 * through CriarRegistroH020 and AdicionarRegistroH020, and Contador adds their counts. Layout
 * reads every field once, so building the line is what collects the validation errors.
 */
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoH;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoH
{
	public class RegistroH010Default : Registro, IRegistroH010
	{
		/// <summary>
		/// Construtor
		/// </summary>
		public RegistroH010Default()
		{
			// The list can be replaced from outside; AdicionarRegistroH020 needs it to be
			// non-null, while Contador tolerates null.
			RegistroH020 = new List<IRegistroH020>();
		}

		private string _codItem;
		private string _unid;
		private decimal _qtd;
		private decimal _vlUnit;
		private decimal _vlItem;
		private IndicadorDePropriedade _indProp;
		private string _codPart;

		public override TipoDeOcorrencia Ocorrencia { get { return TipoDeOcorrencia.Opcional; } }
		public override string REG { get { return "H010"; } }
		public virtual string COD_ITEM
		{
			get
			{
				if (string.IsNullOrWhiteSpace(_codItem))
					Erros.Add("Campo Código do item não foi informado.");
				return _codItem;
			}
			set { _codItem = value; }
		}
		public virtual string UNID
		{
			get
			{
				if (string.IsNullOrWhiteSpace(_unid))
					Erros.Add("Campo Unidade não foi informado.");
				return _unid;
			}
			set { _unid = value; }
		}
		public virtual decimal QTD
		{
			get
			{
				// Negative amounts are logged as invalid but are still returned and written, while
				// zero passes.
				if (_qtd < 0)
					Erros.Add("Campo Quantidade inválido.");
				return _qtd;
			}
			set { _qtd = value; }
		}
		public virtual decimal VL_UNIT
		{
			get
			{
				if (_vlUnit < 0) Erros.Add("Campo Valor unitário do item inválido.");
				return _vlUnit;
			}
			set { _vlUnit = value; }
		}
		public virtual decimal VL_ITEM
		{
			get
			{
				if (_vlItem < 0) Erros.Add("Valor total do item inválido.");
				return _vlItem;
			}
			set { _vlItem = value; }
		}
		public virtual IndicadorDePropriedade IND_PROP
		{
			get { return _indProp; }
			set { _indProp = value; }
		}
		public virtual string COD_PART
		{
			get
			{
				// Only the two third-party ownership cases require a participant code; for any
				// other indicator, a blank code is returned without a message.
				switch (_indProp)
				{
					case IndicadorDePropriedade.ItemDePropriedadeDoInformanteEmPosseDeTerceiros:
					case IndicadorDePropriedade.ItemDePropriedadeDeTerceirosEmPosseDoInformante:
						if (string.IsNullOrWhiteSpace(_codPart))
							Erros.Add("Campo Código do participante não foi informado.");
						return _codPart;

					default:
						return _codPart;
				}
			}
			set { _codPart = value; }
		}
		public virtual string TXT_COMPL { get; set; }
		public virtual string COD_CTA { get; set; }
		public virtual decimal? VL_ITEM_IR { get; set; }

		public List<IRegistroH020> RegistroH020 { get; set; }

		/// <summary>
		/// Creates a detached H020, which is written and counted only after AdicionarRegistroH020.
		/// </summary>
		public IRegistroH020 CriarRegistroH020() => new RegistroH020Default();

		public void AdicionarRegistroH020(IRegistroH020 registroH020) => RegistroH020.Add(registroH020);

		public override string Layout()
		{
			var retorno = string.Empty +
				REG.FormatarAlfanumericoSpedFiscal(4, true, true) +
				COD_ITEM.FormatarAlfanumericoSpedFiscal(60, true, true) +
				UNID.FormatarAlfanumericoSpedFiscal(6, true, true) +
				QTD.FormatarNumericoSpedFiscal(0, 3, true) +
				VL_UNIT.FormatarNumericoSpedFiscal(0, 6, true) +
				VL_ITEM.FormatarNumericoSpedFiscal(0, 2, true) +
				((int)IND_PROP).FormatarAlfanumericoSpedFiscal(1) +
				COD_PART.FormatarAlfanumericoSpedFiscal(60, true, true) +
				TXT_COMPL.FormatarAlfanumericoSpedFiscal(255, true, true) +
				COD_CTA.FormatarAlfanumericoSpedFiscal(255, true, true) +
				(VL_ITEM_IR != null ? VL_ITEM_IR.FormatarNumericoSpedFiscal(0, 2, true, true) : 
									  string.Empty.FormatarAlfanumericoSpedFiscal(1, true, true)) +
				Formatos.Delimitador;

			return retorno.Trim();
		}

		/// <summary>
		/// The null-conditional keeps the count at base.Contador if RegistroH020 was set to null.
		/// </summary>
		public override int Contador => base.Contador + (RegistroH020?.Sum(r => r.Contador) ?? 0);
	}
}
