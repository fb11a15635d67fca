/*
 * Holds one entry made of a CodigoDescricaoDto situation, a user name, a note and a timestamp.
 * Reference-typed properties start non-null and reject null in their setters, so every read is
 * non-null. DataHora starts at DateTime.MinValue, the same as default(DateTime).
 * HistoricoTicketDtoNull, registered through KnownType for DataContract serialization, pins each
 * getter to an empty value.
 */
using System;
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting.Dto;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
	[KnownType(typeof(HistoricoTicketDtoNull))]
	public class HistoricoTicketDto
	{
		private CodigoDescricaoDto situacaoTicket = new CodigoDescricaoDto();

		[AllowNull]
		public virtual CodigoDescricaoDto SituacaoTicket
		{
			[return: AllowNull]
			get
			{
				return this.situacaoTicket;
			}
			set
			{
				if ( value == null )
				{
					throw new ArgumentNullException( "value", "[NullGuard] Cannot set the value of property 'MelriRa.Infrastructure.Crosscutting.Dto.CodigoDescricaoDto MelriRa.Application.Main.Dto.Movimentacoes.HistoricoTicketDto::SituacaoTicket()' to null." );
				}

				this.situacaoTicket = value;
			}
		}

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
				if ( value == null )
				{
					throw new ArgumentNullException( "value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.HistoricoTicketDto::NomeUsuario()' to null." );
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
				if ( value == null )
				{
					throw new ArgumentNullException( "value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.HistoricoTicketDto::Observacao()' to null." );
				}

				this.observacao = value;
			}
		}

		public virtual DateTime DataHora { get; set; } = DateTime.MinValue;
	}

	/// <summary>
	/// SituacaoTicket builds a new CodigoDescricaoDto on every read, so mutating the returned
	/// object has no lasting effect. Writes still go to the inherited setters, but these getters
	/// mask them.
	/// </summary>
	public class HistoricoTicketDtoNull : HistoricoTicketDto
	{
		[AllowNull]
		public override CodigoDescricaoDto SituacaoTicket => new CodigoDescricaoDto();

		[AllowNull]
		public override string NomeUsuario => string.Empty;

		[AllowNull]
		public override string Observacao => string.Empty;

		public override DateTime DataHora => DateTime.MinValue;
	}
}
