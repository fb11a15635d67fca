/*
 * Records one situation change of a delivery control: the situation, when it happened, who made it
 * and an observation. The full constructor checks the observation before assigning anything. The
 * parameterless one leaves every property at its default, and the protected setters allow changes
 * only from this class or derived types.
 */
#region

using System;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesControleEntrega;
using MelriRa.Infrastructure.Crosscutting.Validation;

#endregion

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.ControlesEntrega
{
	public class HistoricoControleEntrega
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public HistoricoControleEntrega()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public HistoricoControleEntrega(SituacaoControleEntrega situacao, DateTime data, string nomeUsuario, string observacao)
		{
			// Observacao must be at least 5 characters long; the message names the field and the
			// runtime type.
			AssertionConcern.AssertArgumentLength(observacao, 5, Int32.MaxValue, string.Format(Messages.exception_Invalido, "Observacao", GetType().Name));

			Situacao = situacao;
			Data = data;
			NomeUsuario = nomeUsuario;
			Observacao = observacao;
		}

		#region Propriedades

		public virtual SituacaoControleEntrega Situacao { get; protected set; }

		public virtual DateTime Data { get; protected set; }

		public virtual string NomeUsuario { get; protected set; }

		public virtual string Observacao { get; protected set; }
		#endregion
	}
}
