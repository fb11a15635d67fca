/*
 * Gathers the four values of a HistoricoControleEntrega through chained setters, each storing one
 * argument and returning the same builder, then Criar passes them to the checking constructor. The
 * observation length rule therefore applies when Criar is called, not in SetarObservacao, and a
 * field never set reaches the constructor as its default.
 */
#region

using System;
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesControleEntrega;

#endregion

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.ControlesEntrega
{
	public class HistoricoControleEntregaBuilder
	{
		private SituacaoControleEntrega _situacao;
		private DateTime _data;
		private string _nomeUsuario;
		private string _observacao;

		public HistoricoControleEntregaBuilder()
		{
		}

		#region Setters e Getters

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual HistoricoControleEntregaBuilder SetarSituacao(SituacaoControleEntrega situacao)
		{
			_situacao = situacao;
			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual HistoricoControleEntregaBuilder SetarData(DateTime data)
		{
			_data = data;
			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual HistoricoControleEntregaBuilder SetarNomeUsuario(string nomeUsuario)
		{
			_nomeUsuario = nomeUsuario;
			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual HistoricoControleEntregaBuilder SetarObservacao(string observacao)
		{
			_observacao = observacao;
			return this;
		}

		#endregion

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual HistoricoControleEntrega Criar()
		{
			// Each call creates a new entry from the current field values, so one builder can
			// produce several entries after changing, for example, only the situation.
			return new HistoricoControleEntrega(_situacao, _data, _nomeUsuario, _observacao);
		}
	}
}
