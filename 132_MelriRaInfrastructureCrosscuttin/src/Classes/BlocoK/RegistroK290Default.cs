/*
 * Models the K290 record, a date range and a document code, together with its K291 and K292
 * children held in public lists that the constructor creates. The Criar methods only build
 * detached instances. A record counts toward output only once it is passed to an Adicionar
 * overload, and Contador adds both lists' counts to the base count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoK;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoK
{
	public class RegistroK290Default : Registro, IRegistroK290
	{
		public override string REG => "K290";
		public override TipoDeOcorrencia Ocorrencia => TipoDeOcorrencia.Opcional;
		public DateTime DT_INI_OP { get; set; }
		public DateTime DT_FIN_OP { get; set; }
		public string COD_DOC_OP { get; set; }
        public List<IRegistroK291> RegistroK291 { get; set; }
        public List<IRegistroK292> RegistroK292 { get; set; }

        public RegistroK290Default()
		{
			RegistroK291 = new List<IRegistroK291>();
			RegistroK292 = new List<IRegistroK292>();
		}

		public IRegistroK291 CriarRegistroK291()
		{
			return new RegistroK291Default();
		}

		public void AdicionarRegistroK291(IRegistroK291 registroK291)
		{
			RegistroK291.Add(registroK291);
		}

		public void AdicionarRegistroK291(IEnumerable<IRegistroK291> registrosK291)
		{
			// List.AddRange throws ArgumentNullException on a null sequence and keeps duplicates,
			// so the same instance added twice is counted twice.
			RegistroK291.AddRange(registrosK291);
		}

		public IRegistroK292 CriarRegistroK292()
		{
			return new RegistroK292Default();
		}

		public void AdicionarRegistroK292(IRegistroK292 registroK292)
		{
			RegistroK292.Add(registroK292);
		}

		public void AdicionarRegistroK292(IEnumerable<IRegistroK292> registrosK292)
		{
			RegistroK292.AddRange(registrosK292);
		}

		public override string Layout()
		{
			// Only K290's own fields are written; the K291 and K292 children are not part of this
			// line.
			return (string.Empty
				+ REG.FormatarAlfanumericoSpedFiscal(4)
				+ DT_INI_OP.FormatarDataSpedFiscal()
				+ DT_FIN_OP.FormatarDataSpedFiscal()
				+ COD_DOC_OP.FormatarAlfanumericoSpedFiscal(30)
				+ Formatos.Delimitador).Trim();
		}

		public override int Contador => base.Contador + (RegistroK291?.Sum(r => r.Contador) ?? 0) + (RegistroK292?.Sum(r => r.Contador) ?? 0);
	}
}
