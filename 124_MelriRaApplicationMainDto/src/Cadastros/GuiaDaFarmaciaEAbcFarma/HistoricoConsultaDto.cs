/*
 * Records one query history entry: the user name, query type, time it ran, date of the table
 * queried and number of results returned. A null-object subclass is included.
 */
using System;
using System.Runtime;
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting.Enum;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Cadastros.GuiaDaFarmaciaEAbcFarma
{
	[KnownType(typeof (HistoricoConsultaDtoNull))]
	public class HistoricoConsultaDto
	{
		[NullGuard.AllowNull]
		private string nomeUsuario = string.Empty;

		public virtual string NomeUsuario
		{
			get { return this.nomeUsuario; }
			set { this.nomeUsuario = value; }
		}

		/// <summary>
		/// The type starts as Desconhecido and both dates start at DateTime.MinValue until
		/// assigned.
		/// </summary>
		public virtual TipoHistoricoConsulta TipoHistoricoConsulta { get; set; } = TipoHistoricoConsulta.Desconhecido;
		public virtual DateTime DataHora { get; set; } = DateTime.MinValue;
		public virtual DateTime DataTabelaConsultada { get; set; } = DateTime.MinValue;
		public virtual int QuantidadeRetornadosConsulta { get; set; }
	}


	/// <summary>
	/// Only the getters are overridden, so the setters still store into the base, but reads always
	/// return Desconhecido, MinValue, zero or an empty name.
	/// </summary>
	public class HistoricoConsultaDtoNull : HistoricoConsultaDto
	{
		public override TipoHistoricoConsulta TipoHistoricoConsulta => TipoHistoricoConsulta.Desconhecido;
		public override DateTime DataHora => DateTime.MinValue;
		public override DateTime DataTabelaConsultada => DateTime.MinValue;

		public override int QuantidadeRetornadosConsulta => 0;

		public override string NomeUsuario => string.Empty;
	}
}
