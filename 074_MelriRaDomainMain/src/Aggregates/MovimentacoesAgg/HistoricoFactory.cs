/*
 * A fluent builder gathers history fields through chained setters, each of which stores one value
 * and returns the same instance. Criar then reads those stored values and picks the Historico
 * subtype to build. Fields that were never set keep their defaults (null strings, zero, false,
 * DateTime.MinValue), and these defaults are passed on as they are. Criar never clears the stored
 * values, so one instance reused for a second build carries over every value set before.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
	public class HistoricoFactory
	{
		private string _nomeUsuario;
		private long _numeroRecibo;
		private string _observacao;
		private SituacaoMovimentacao _situacaoMovimentacao;
		private int _tipoAmbiente;
		private string _numeroProtoloco;
		private string _xml;
		private bool _rejeicaoEvento;
		private string _codigoVerificacao;
		private DateTime _dataAutorizacao;
		private string _chaveAcessoCorreta;
		private bool _offline;
		private string _xmlEnvio;

		public virtual HistoricoFactory SetarSituacaoMovimentacao(int situacaoMovimentacao)
		{
			// Resolves the situation from its integer code and casts the result, so later Is<T>
			// checks in Criar see the same object the other overload would store.
			_situacaoMovimentacao = (SituacaoMovimentacao)SituacoesMovimentacao.ObterPorCodigo(situacaoMovimentacao);
			return this;
		}
		public virtual HistoricoFactory SetarSituacaoMovimentacao(SituacaoMovimentacao situacaoMovimentacao)
		{
			_situacaoMovimentacao = situacaoMovimentacao;
			return this;
		}
		public virtual HistoricoFactory SetarNomeUsuario(string nomeUsuario)
		{
			_nomeUsuario = nomeUsuario;
			return this;
		}
		public virtual HistoricoFactory SetarObservacao(string observacao)
		{
			_observacao = observacao;
			return this;
		}
		public virtual HistoricoFactory SetarNumeroRecibo(long numeroRecibo)
		{
			_numeroRecibo = numeroRecibo;
			return this;
		}
		public virtual HistoricoFactory SetarTipoAmbiente(int tipoAmbiente)
		{
			_tipoAmbiente = tipoAmbiente;
			return this;
		}
		public virtual HistoricoFactory SetarNumeroProtoloco(string numeroProtoloco)
		{
			_numeroProtoloco = numeroProtoloco;
			return this;
		}
		public virtual HistoricoFactory SetarXml(string xml) 
		{
			_xml = xml;
			return this;
		}
		public virtual HistoricoFactory SetarXmlEnvio(string xmlEnvio)
		{
			_xmlEnvio = xmlEnvio;
			return this;
		}
		/// <summary>
		/// Sets a flag that overrides every other rule in Criar.
		/// </summary>
		public virtual HistoricoFactory RejeicaoEvento(bool rejeicaoEvento)
		{
			_rejeicaoEvento = rejeicaoEvento;
			return this;
		}
		public virtual HistoricoFactory SetarCodigoVerificacao(string codigoVerificacao)
		{
			_codigoVerificacao = codigoVerificacao;
			return this;
		}
		public virtual HistoricoFactory SetarDataAutorizacao(DateTime dataAutorizacao)
		{
			_dataAutorizacao = dataAutorizacao;
			return this;
		}
		public virtual HistoricoFactory SetarChaveAcessoCorreta(string chaveAcessoCorreta)
		{
			_chaveAcessoCorreta = chaveAcessoCorreta;
			return this;
		}
		public virtual HistoricoFactory SetarOffline(bool offline)
		{
			_offline = offline;
			return this;
		}
		/// <summary>
		/// The checks run in a fixed order and the first match wins. A rejection flag beats
		/// everything. A non-blank verification code beats the situation type, so an Autorizado
		/// situation that also has a verification code yields HistoricoAutorizadoNFSe and not
		/// HistoricoAutorizado.
		/// </summary>
		public virtual Historico Criar()
		{
			if (_rejeicaoEvento)
				return new HistoricoRejeicaoEvento(_situacaoMovimentacao, _nomeUsuario, _observacao, _chaveAcessoCorreta);
			if (!string.IsNullOrWhiteSpace(_codigoVerificacao))
				return new HistoricoAutorizadoNFSe(_situacaoMovimentacao, _nomeUsuario, _observacao, _codigoVerificacao, _dataAutorizacao, _chaveAcessoCorreta);
			if (_situacaoMovimentacao.Is<Autorizado>())
				return new HistoricoAutorizado(_situacaoMovimentacao, _nomeUsuario, _observacao, _numeroProtoloco, _xml, _chaveAcessoCorreta);
			if (_situacaoMovimentacao.Is<Cancelado>())
				return new HistoricoCancelado(_situacaoMovimentacao, _nomeUsuario, _observacao, _numeroProtoloco, _chaveAcessoCorreta, _dataAutorizacao, _xmlEnvio, _xml);
			if (_situacaoMovimentacao.Is<Contingencia>())
				return new HistoricoContingencia(_situacaoMovimentacao, _nomeUsuario, _observacao, _chaveAcessoCorreta, _offline);
			if (_situacaoMovimentacao.Is<Transmitido>())
				return new HistoricoTransmitido(_situacaoMovimentacao, _nomeUsuario, _observacao, _numeroRecibo, _tipoAmbiente, _chaveAcessoCorreta);
			// Any situation that none of the checks above match falls back to the base Historico,
			// which keeps only the common fields.
			return new Historico(_situacaoMovimentacao, _nomeUsuario, _observacao, _chaveAcessoCorreta);
		}
	}
}
