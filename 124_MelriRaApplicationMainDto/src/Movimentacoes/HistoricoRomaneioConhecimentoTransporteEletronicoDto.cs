/*
 * Represents one history entry made of a situation object, a timestamp, a user name, a note and a
 * reference string, all exposed as virtual properties. The situation starts as a new
 * SituacaoMovimentacaoDto and each string as string.Empty. Every reference-typed setter throws
 * ArgumentNullException on null, so reads from an ordinary instance never give null. The Null
 * subclass replaces each getter with a constant empty value, and KnownType lets a DataContract
 * serializer carry that subclass where the base type is declared.
 */
using System;
using System.Runtime.Serialization;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
	[KnownType(typeof(HistoricoRomaneioConhecimentoTransporteEletronicoDtoNull))]
	public class HistoricoRomaneioConhecimentoTransporteEletronicoDto
	{
		/// <summary>
		/// Each entry gets its own SituacaoMovimentacaoDto, so editing one entry's situation
		/// affects no other entry unless the same object is assigned to both.
		/// </summary>
		private SituacaoMovimentacaoDto situacao = new SituacaoMovimentacaoDto();

		[AllowNull]
		public virtual SituacaoMovimentacaoDto Situacao
		{
			[return: AllowNull]
			get
			{
				return this.situacao;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException( "value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Movimentacoes.SituacaoMovimentacaoDto MelriRa.Application.Main.Dto.Movimentacoes.HistoricoRomaneioConhecimentoTransporteEletronicoDto::Situacao()' to null." );
				}

				this.situacao = value;
			}
		}

		/// <summary>
		/// DateTime.MinValue equals default(DateTime), so an entry whose time was never set reads
		/// as that minimum value.
		/// </summary>
		public virtual DateTime DataHora { get; set; } = DateTime.MinValue;

		private string nomeUsuario = string.Empty;

		[AllowNull]
		public virtual string NomeUsuario
		{
			[return: AllowNull]
			get
			{
				return this.nomeUsuario;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException( "value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.HistoricoRomaneioConhecimentoTransporteEletronicoDto::NomeUsuario()' to null." );
				}

				this.nomeUsuario = value;
			}
		}

		private string observacao = string.Empty;

		[AllowNull]
		public virtual string Observacao
		{
			[return: AllowNull]
			get
			{
				return this.observacao;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException( "value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.HistoricoRomaneioConhecimentoTransporteEletronicoDto::Observacao()' to null." );
				}

				this.observacao = value;
			}
		}

		private string romaneioConhecimentoTransporteEletronicoReferencia = string.Empty;

		[AllowNull]
		public virtual string RomaneioConhecimentoTransporteEletronicoReferencia
		{
			[return: AllowNull]
			get
			{
				return this.romaneioConhecimentoTransporteEletronicoReferencia;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException( "value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.HistoricoRomaneioConhecimentoTransporteEletronicoDto::RomaneioConhecimentoTransporteEletronicoReferencia()' to null." );
				}

				this.romaneioConhecimentoTransporteEletronicoReferencia = value;
			}
		}
	}

	/// <summary>
	/// Only getters are overridden, so assignments still reach the base fields and the null checks
	/// still throw, but reads keep returning the constant values below.
	/// </summary>
	public class HistoricoRomaneioConhecimentoTransporteEletronicoDtoNull : HistoricoRomaneioConhecimentoTransporteEletronicoDto
	{
		[AllowNull]
		public override string RomaneioConhecimentoTransporteEletronicoReferencia => string.Empty;

		/// <summary>
		/// A fresh SituacaoMovimentacaoDto is returned on each read, so edits made to the returned
		/// object are lost by the next read.
		/// </summary>
		[AllowNull]
		public override MelriRa.Application.Main.Dto.Movimentacoes.SituacaoMovimentacaoDto Situacao => new MelriRa.Application.Main.Dto.Movimentacoes.SituacaoMovimentacaoDto();

		public override DateTime DataHora => DateTime.MinValue;

		[AllowNull]
		public override string NomeUsuario => string.Empty;

		[AllowNull]
		public override string Observacao => string.Empty;
	}
}
