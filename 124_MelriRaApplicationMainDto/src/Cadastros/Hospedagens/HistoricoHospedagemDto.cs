/*
 * Records one entry in a lodging history: who acted, when, the previous situation and the new room
 * situation. A null-object subtype stands in for entries with no data. That subtype overrides
 * getters only, so values set on it never read back. Titulo is not overridden and keeps its normal
 * get and set behavior.
 */
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Hospedagens
{
	[KnownType(typeof(HistoricoHospedagemDtoNull))]
	public class HistoricoHospedagemDto : EntityDto
	{
		public virtual bool NovaHospedagem { get; set; }

		/// <summary>
		/// DateTime.MinValue is the default here and in the null subtype.
		/// </summary>
		public virtual DateTime DataHora { get; set; } = DateTime.MinValue;

		public virtual string Usuario { get; set; } = string.Empty;

		public virtual SituacaoHospedagemDto NovaSituacaoQuarto { get; set; } = new SituacaoHospedagemDto();

		public virtual string UsuarioEfetuouLimpeza { get; set; } = string.Empty;

		public virtual string SituacaoAntiga { get; set; } = string.Empty;

		public virtual string Observacao { get; set; } = string.Empty;

		public virtual string Titulo { get; set; } = string.Empty;

		public virtual bool IsCheckOut { get; set; } = new bool();
	}

	public class HistoricoHospedagemDtoNull : HistoricoHospedagemDto
	{
		public override bool NovaHospedagem => false;
		public override DateTime DataHora => DateTime.MinValue;
		public override string Usuario => string.Empty;
		public override SituacaoHospedagemDto NovaSituacaoQuarto => new SituacaoHospedagemDto();
		public override string UsuarioEfetuouLimpeza => string.Empty;
		public override string SituacaoAntiga => string.Empty;
		public override string Observacao => string.Empty;
		public override bool IsCheckOut => false;
	}
}
