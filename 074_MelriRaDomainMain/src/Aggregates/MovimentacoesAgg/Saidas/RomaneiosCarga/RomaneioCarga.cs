/*
 * Models a load manifest ("romaneio de carga") under the collection name RomaneiosCarga. It holds
 * items, volumes, referenced movements, transport details and a status history. The constructor
 * checks the required references, passes searchable values to AdicionarInformacaoPesquisa and
 * records a first Aguardando history entry. Each history entry that is added also sets Situacao.
 * Atualizar is allowed only while the status is Aguardando: it copies this history onto the
 * replacement instance and appends an edit entry. The carrier is kept as TransportadoraReferencia,
 * and its Pessoa object sits in a private field that PreencherPessoa can refill.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.RomaneiosCarga
{
	[CollectionName("RomaneiosCarga")]
	public class RomaneioCarga
		: EntityVersao, IEntityEmpresa
	{
		/// <summary>
		/// Backs Historicos and keeps entries in the order they were added.
		/// </summary>
		private List<HistoricoRomaneioCarga> _historicos;
		private Pessoa _pessoa;

		public RomaneioCarga(
			ObjectId empresaReferencia,
			long numero,
			IEnumerable<ItemRomaneioCarga> itens,
			IEnumerable<VolumeRomaneioCarga> volumes,
			IEnumerable<MovimentacaoReferenciada> movimentacoesReferenciadases,
			bool imprimirItens,
			bool agruparItensImpressao,
			bool imprimirVolumes,
			bool agruparVolumesImpressao,
			string observacao,
			string nomeUsuario,
			string motorista,
			string placa,
			DateTime dataChegada,
			DateTime dataSaida,
			Pessoa transportadora,
			int tara,
			int capacidadeKg,
			int capacidadeM3,
			TimeSpan versao = default(TimeSpan), 
			ObjectId id = default(ObjectId))
			: base(versao, id)
		{
			// Must be created before AdicionarHistoricoPendente runs at the end of the
			// constructor, because that call adds into this list.
			_historicos = new List<HistoricoRomaneioCarga>();

			// An empty or default company id throws, and so does an empty item or
			// referenced-movement sequence. Volumes are not checked, so they may be empty.
			AssertionConcern.AssertArgumentFalse(HelperObjectId.IsDefaultOrEmpty(empresaReferencia), string.Format(Resources.Messages.exception_Invalido, "Emitente", GetType().Name));
			AssertionConcern.AssertArgumentTrue(itens.Any(), string.Format(Resources.Messages.exception_Invalido, "Itens", GetType().Name));
			AssertionConcern.AssertArgumentTrue(movimentacoesReferenciadases.Any(), string.Format(Resources.Messages.exception_Invalido, "MovimentacoesReferenciadases", GetType().Name));

			this.EmpresaReferencia = empresaReferencia;
			this.Numero = numero;
			this.Itens = itens;
			this.Volumes = volumes;
			this.MovimentacoesReferenciadases = movimentacoesReferenciadases;
			this.Observacao = observacao;
			this.ImprimirItens = imprimirItens;
			this.AgruparItensImpressao = agruparItensImpressao;
			this.ImprimirVolumes = imprimirVolumes;
			this.AgruparVolumesImpressao = agruparVolumesImpressao;
			this.Motorista = motorista;
			this.Placa = placa;
			this.DataChegada = dataChegada;
			this.DataSaida = dataSaida;
			this._pessoa = transportadora;
			this.Tara = tara;
			this.CapacidadeKg = capacidadeKg;
			this.CapacidadeM3 = capacidadeM3;
			this.TransportadoraReferencia = transportadora == null ? HelperObjectId.TryParseReferencia(string.Empty) : transportadora.Id;

			this.AdicionarInformacaoPesquisa(this.Numero.ToString());
			if(!string.IsNullOrEmpty(this.Placa))
				this.AdicionarInformacaoPesquisa(this.Placa);
			if(!string.IsNullOrEmpty(this.Motorista))
				this.AdicionarInformacaoPesquisa(this.Motorista);
			this.AdicionarInformacaoPesquisa(this.Motorista);
			foreach(var item in this.MovimentacoesReferenciadases)
			{
				// Each referenced movement adds two search values: its reference id as text and
				// its number.
				this.AdicionarInformacaoPesquisa(HelperObjectId.ToStringEmptyWhenDefault(item.MovimentacaoReferencia));
				this.AdicionarInformacaoPesquisa(item.Numero.ToString());
			}
			
			// Runs last so the new manifest starts in Aguardando, the only status in which
			// Atualizar succeeds and SituacoesDisponiveis offers any transition.
			this.AdicionarHistoricoPendente(nomeUsuario);
		}

		/// <summary>
		/// Leaves _historicos null until Historicos is assigned or ProcessarHistorico runs.
		/// </summary>
		public RomaneioCarga()
		{
		}

		#region Propriedades

		[Index("EmpresaReferencia")]
		public virtual ObjectId EmpresaReferencia { get; protected set; }

		[Index("Numero")]
		public virtual long Numero { get; protected set; }

		public virtual IEnumerable<ItemRomaneioCarga> Itens { get; protected set; }

		public virtual IEnumerable<VolumeRomaneioCarga> Volumes { get; protected set; }

		public virtual IEnumerable<MovimentacaoReferenciada> MovimentacoesReferenciadases { get; protected set; }

		public virtual bool ImprimirItens { get; protected set; }

		public virtual bool AgruparItensImpressao { get; protected set; }

		public virtual bool ImprimirVolumes { get; protected set; }

		public virtual bool AgruparVolumesImpressao { get; protected set; }

		public virtual string Observacao { get; protected set; }

		public virtual string Motorista { get; protected set; }

		public virtual string Placa { get; protected set; }

		public virtual DateTime DataChegada { get; set; }

		public virtual DateTime DataSaida { get; set; }
		
		public virtual SituacaoMovimentacao Situacao { get; protected set; }

		public virtual ObjectId TransportadoraReferencia { get; protected set; }


		public virtual IEnumerable<HistoricoRomaneioCarga> Historicos
		{
			get { return this._historicos; }
			// Copies the assigned sequence into a List so that later Add, Clear and AddRange calls
			// operate on a List.
			protected set { this._historicos = value.ToList(); }
		}

		public virtual int Tara { get; set; }

		public virtual int CapacidadeKg { get; set; }

		public virtual int CapacidadeM3 { get; set; }

		#endregion

		#region Propriedades Virtuais

		/// <summary>
		/// Only Aguardando offers transitions. For example, Aguardando yields [Cancelado,
		/// Concluido], while Concluido or Cancelado yields an empty list.
		/// </summary>
		public virtual IEnumerable<SituacaoMovimentacao> SituacoesDisponiveis
		{
			get
			{
				var situacoes = new List<SituacaoMovimentacao>();

				if(!Situacao.Is<Aguardando>())
					return situacoes;

				situacoes.Add(new Cancelado());
				situacoes.Add(new Concluido());

				return situacoes;
			}
		}

		#endregion

		#region Metodos

		/// <summary>
		/// Situacao always follows the most recently added entry, so adding an older-status entry
		/// moves the status back.
		/// </summary>
		public virtual void AdicionarHistorico(HistoricoRomaneioCarga historicoControleEntrega)
		{
			this._historicos.Add(historicoControleEntrega);
			Situacao = historicoControleEntrega.Situacao;
		}

		public virtual void AdicionarHistoricoPendente(string nomeUsuario)
		{
			var historico = HistoricoRomaneioCarga.Criar().ComSituacao(new Aguardando())
				.ComData(DateTime.Now).ComNomeUsuario(nomeUsuario).ComObservacao("Incluído").Build();

			AdicionarHistorico(historico);
		}

		/// <summary>
		/// A null or empty input leaves the current history untouched. Otherwise the history is
		/// replaced wholesale, and Situacao is not recalculated.
		/// </summary>
		public virtual void ProcessarHistorico(IEnumerable<HistoricoRomaneioCarga> historicos)
		{
			var list = historicos.ToListEmptyWhenNull();
			if(!list.Any())
				return;

			if(_historicos.IsNull())
				_historicos = new List<HistoricoRomaneioCarga>();

			_historicos.Clear();
			_historicos.AddRange(list);
		}

		/// <summary>
		/// Returns the passed-in instance, not this one. Its constructor-created Aguardando entry
		/// is discarded when this history replaces its own. For example, if this has two entries,
		/// the result ends with those two plus one "Editado" entry carrying the replacement's
		/// current Situacao.
		/// </summary>
		public virtual RomaneioCarga Atualizar(RomaneioCarga controleEntrega, string nomeUsuario)
		{
			// The status is checked before the null check on the argument, so a non-Aguardando
			// manifest throws first.
			AssertionConcern.AssertArgumentTrue(this.Situacao.Is<Aguardando>(), string.Format("{0} {1} não pode ser atualizada.", GetType().Name, this.Situacao.Descricao));
			AssertionConcern.AssertArgumentNotNull(controleEntrega, string.Format(Resources.Messages.exception_NaoPodeSerNulo, "controleEntrega", GetType().Name));

			controleEntrega.ProcessarHistorico(this.Historicos);

			controleEntrega.AdicionarHistorico(
				HistoricoRomaneioCarga.Criar().ComSituacao(controleEntrega.Situacao)
				.ComData(DateTime.Now).ComNomeUsuario(nomeUsuario).ComObservacao("Editado").Build());

			return controleEntrega;
		}

		public virtual void SetarNumero(long numero)
		{
			// Zero and negative numbers throw, unlike the constructor, which accepts any number.
			AssertionConcern.AssertArgumentTrue(numero > 0, string.Format(Resources.Messages.exception_Invalido, "Numero", GetType().Name));
			this.Numero = numero;
		}

		public virtual void PreencherPessoa(IEnumerable<Pessoa> pessoas)
		{
			// Sets the field to null when nothing matches, which replaces any carrier set earlier.
			this._pessoa = pessoas.FirstOrDefault(a => a.Id.Equals(this.TransportadoraReferencia));
		}

		public virtual Pessoa GetPessoa()
		{
			return this._pessoa;
		}
		
		#endregion

	}
}
