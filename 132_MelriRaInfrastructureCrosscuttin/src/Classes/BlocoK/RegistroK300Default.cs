/*
 * Models the K300 record, which holds only DT_PROD, with K301 and K302 children in public lists
 * that the constructor creates empty. Children built by the Criar methods stay detached until they
 * are passed to an Adicionar overload. Contador then adds both lists' counts to the base count,
 * while Layout writes just REG and the date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoK;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoK
{
	public class RegistroK300Default : Registro, IRegistroK300
	{
		public override string REG => "K300";
        public override TipoDeOcorrencia Ocorrencia => TipoDeOcorrencia.Opcional;
        public DateTime DT_PROD { get; set; }
        public List<IRegistroK301> RegistroK301 { get; set; }
        public List<IRegistroK302> RegistroK302 { get; set; }

        public RegistroK300Default()
		{
			RegistroK301 = new List<IRegistroK301>();
			RegistroK302 = new List<IRegistroK302>();
		}

		public IRegistroK301 CriarRegistroK301()
		{
			return new RegistroK301Default();
		}

		public void AdicionarRegistroK301(IRegistroK301 registroK301)
		{
			RegistroK301.Add(registroK301);
		}

		/// <summary>
		/// AddRange throws ArgumentNullException for a null sequence and accepts repeats, each of
		/// which then counts again in Contador.
		/// </summary>
		public void AdicionarRegistroK301(IEnumerable<IRegistroK301> registrosK301)
		{
			RegistroK301.AddRange(registrosK301);
		}

		public IRegistroK302 CriarRegistroK302()
		{
			return new RegistroK302Default();
		}

		public void AdicionarRegistroK302(IRegistroK302 registroK302)
		{
			RegistroK302.Add(registroK302);
		}

		public void AdicionarRegistroK302(IEnumerable<IRegistroK302> registrosK302)
		{
			RegistroK302.AddRange(registrosK302);
		}

		public override string Layout()
		{
			return (string.Empty
				+ REG.FormatarAlfanumericoSpedFiscal(4)
				+ DT_PROD.FormatarDataSpedFiscal()
				+ Formatos.Delimitador).Trim();
		}

		/// <summary>
		/// A list property set to null contributes 0 here instead of throwing.
		/// </summary>
		public override int Contador => base.Contador + (RegistroK301?.Sum(r => r.Contador) ?? 0) + (RegistroK302?.Sum(r => r.Contador) ?? 0);
	}
}
