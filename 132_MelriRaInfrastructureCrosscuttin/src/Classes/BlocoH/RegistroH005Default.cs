/*
 * Models the H005 record: a date, a value and a reason, plus the H010 items it owns, which sit in
 * a private list and are exposed only in sorted form. Layout writes just this record's own fields.
 * Contador adds the counts of every H010 child to the base count, so a parent that sums H005
 * counts includes the items too.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoH;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoH
{
    /// <summary>
    /// REGISTRO H005: Totais do Inventário
    /// </summary>
    public class RegistroH005Default : Registro, IRegistroH005
	{
		private DateTime _dtInv;
		private decimal _vlInv;
		private readonly List<IRegistroH010> _registroH010;

        public RegistroH005Default()
        {
            _registroH010 = new List<IRegistroH010>();
        }

        public override TipoDeOcorrencia Ocorrencia => TipoDeOcorrencia.Opcional;
		public override string REG => "H005";

		public virtual DateTime DT_INV 
		{ 
			get
			{
				var property = _dtInv.Date;
				var defaulted = DateTime.MinValue;
				// The check runs on every read, Layout included, and adds a message to Erros
				// whenever the date part equals that of DateTime.MinValue; the stored value is
				// still returned.
				if (property == defaulted.Date) { Erros.Add($"Campo Data do invent\u00e1rio n\u00e3o foi informado."); }
				
				return _dtInv;
			}
			set { _dtInv = value; }
		}

		public virtual decimal VL_INV 
		{ 
			get
			{
				// A negative value adds a message to Erros but is still returned and formatted;
				// zero passes.
				if (_vlInv < 0) { Erros.Add($"Campo Valor total do estoque inv\u00e1lido."); }
				
				return _vlInv;
			}
			set { _vlInv = value; }
		}

		public virtual MotivoInventarioSpedFiscal MOT_INV { get; set; }

        public virtual List<IRegistroH010> RegistroH010
        {
            // Items are ordered by COD_ITEM converted through ToLong on each read, so they come
            // out ascending by that number whatever their insertion order.
            get { return HelperIEnumerable.ToListEmptyWhenNull(_registroH010.OrderBy(ordem => ordem.COD_ITEM.ToLong())); }
        }

        public virtual IRegistroH010 CriarRegistroH010()
		{
			return new RegistroH010Default();
		}

		public virtual void AdicionarRegistroH010(IRegistroH010 registroH010)
		{
			_registroH010.Add(registroH010);
		}

		public override string Layout()
		{
			return (string.Empty
				+ REG.FormatarAlfanumericoSpedFiscal(4)
				+DT_INV.FormatarDataSpedFiscal()
				+VL_INV.FormatarNumericoSpedFiscal()
				+((int)MOT_INV).FormatarAlfanumericoSpedFiscal(2, Direcao.Esquerda, '0')
				+ Formatos.Delimitador).Trim();
		}

		public override int Contador => base.Contador + (RegistroH010?.Sum(r => r.Contador) ?? 0);
	}
}
