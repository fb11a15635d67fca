/*
 * Models a delivery control for one client, as a MongoDB entity that holds its items, its delivery
 * records and a history list. The current Situacao is always copied from the newest history entry,
 * and AdicionarHistorico is the only place in this class that assigns it. The constructor
 * validates its input and seeds a Pendente entry. After that, delivery records add to the item
 * quantities, AlterarSituacao moves a pending control to Cancelado or Concluido, and Atualizar
 * moves the history and records onto a replacement instance.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enumerable;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesControleEntrega;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.ControlesEntrega
{
    [CollectionName("ControlesEntrega")]
    public class ControleEntrega : Entity, IEntityEmpresa
    {
        [Index("EmpresaReferencia")]
        public virtual ObjectId EmpresaReferencia { get; protected set; }

        public virtual int Numero { get; protected set; }
        public virtual PessoaHistorico Cliente { get; protected set; }
        public virtual IEnumerable<ControleEntregaItem> Itens { get; protected set; }
        public virtual SituacaoControleEntrega Situacao { get; protected set; }
        public virtual string MovimentacoesReferenciadas { get; protected set; }
        public virtual string ReferenciaMovimentacoesReferenciadas { get; protected set; }
        public virtual string ResumoFinanceiroMovimentacoesReferenciadas { get; protected set; }
        public virtual string Observacao { get; protected set; }

        /// <summary>
        /// Backing list, so that methods can append to it. The protected setter casts to List, so
        /// it accepts only a List&lt;RegistroEntrega&gt; or null, and any other enumerable throws
        /// InvalidCastException.
        /// </summary>
        List<RegistroEntrega> _registrosEntrega;

        public virtual IEnumerable<RegistroEntrega> RegistrosEntrega
        {
            get { return _registrosEntrega; }
            protected set { _registrosEntrega = (List<RegistroEntrega>)value; }
        }

        /// <summary>
        /// Ordered history that drives Situacao. The newest entry is last. Like the records
        /// property, its setter needs a List or null.
        /// </summary>
        List<HistoricoControleEntrega> _historicos;

        public virtual IEnumerable<HistoricoControleEntrega> Historicos
        {
            get { return _historicos; }
            protected set { _historicos = (List<HistoricoControleEntrega>)value; }
        }

		/// <summary>
		/// Returns the newest history entry, or null when the history is null or empty.
		/// </summary>
		public virtual HistoricoControleEntrega Historico => Historicos?.LastOrDefault();

        /// <summary>
        /// Checks the emitter id, the client, the non-empty item list, the user name and the
        /// referenced movements. The reference, summary and observation texts may be null. The last
        /// steps add a Pendente entry, which sets Situacao, and copy the client's search
        /// information.
        /// </summary>
        public ControleEntrega(PessoaHistorico cliente, int numero, IEnumerable<ControleEntregaItem> itens, ObjectId empresaReferencia, string nomeUsuario, string movimentacoesReferenciadas, string observacao, string referenciaMovimentacoesReferenciadas, string resumoFinanceiroMovimentacoesReferenciadas, bool ativo = true, TimeSpan versao = default(TimeSpan), ObjectId id = default(ObjectId)) : base(ativo, versao, id)
        {
            // Both lists must exist before AdicionarHistoricoPendente runs at the end of this
            // constructor.
            _historicos = new List<HistoricoControleEntrega>();
            _registrosEntrega = new List<RegistroEntrega>();

            AssertionConcern.AssertArgumentFalse(HelperObjectId.IsDefaultOrEmpty(empresaReferencia), string.Format(Messages.exception_Invalido, "Emitente", GetType().Name));
            AssertionConcern.AssertArgumentNotNull(cliente, string.Format(Messages.exception_NaoPodeSerNulo, "Cliente", GetType().Name));
            AssertionConcern.AssertArgumentNotNull(itens, string.Format(Messages.exception_NaoPodeSerNulo, "Itens", GetType().Name));
            AssertionConcern.AssertArgumentTrue(itens.Any(), string.Format(Messages.exception_Invalido, "Itens", GetType().Name));
            AssertionConcern.AssertArgumentNotNull(nomeUsuario, string.Format(Messages.exception_NaoPodeSerNulo, "Usuário", GetType().Name));
            AssertionConcern.AssertArgumentNotNull(movimentacoesReferenciadas, string.Format(Messages.exception_NaoPodeSerNulo, "MovimentacoesReferenciadas", GetType().Name));

            EmpresaReferencia = empresaReferencia;
            Numero = numero;
            Cliente = cliente;
            Itens = itens;
            MovimentacoesReferenciadas = movimentacoesReferenciadas;
            ReferenciaMovimentacoesReferenciadas = referenciaMovimentacoesReferenciadas;
            Observacao = observacao;
            ResumoFinanceiroMovimentacoesReferenciadas = resumoFinanceiroMovimentacoesReferenciadas;

            AdicionarHistoricoPendente(nomeUsuario);
            this.AdicionarInformacaoPesquisa(cliente.InformacoesPesquisa);
        }

        /// <summary>
        /// Leaves both lists null and sets no Situacao. ProcessarHistorico and
        /// ProcessarRegistrosEntrega recreate a null list, but Add calls on a null list throw.
        /// </summary>
        public ControleEntrega()
        {
        }

        /// <summary>
        /// Only a Pendente control offers transitions, to Cancelado or Concluido. Any other state
        /// returns an empty list, so those two states are terminal here.
        /// </summary>
        public virtual IEnumerable<SituacaoControleEntrega> SituacoesDisponiveis
        {
            get
            {
                var list = new List<SituacaoControleEntrega>();

                if (Situacao.Is<Pendente>())
                {
                    list.Add(new Cancelado());
                    list.Add(new Concluido());
                }

                return list;
            }
        }

		/// <summary>
		/// Rejects zero and negative numbers. The number's text, such as "42" for 42, is added to
		/// the search information before it is stored.
		/// </summary>
		public virtual void SetarNumero(int numero)
		{
			AssertionConcern.AssertArgumentTrue(numero > 0, string.Format(Messages.exception_Invalido, "Numero", GetType().Name));

			AdicionarInformacaoPesquisa(numero.ToString());
			Numero = numero;
		}

		/// <summary>
		/// The order of adds matters, because whichever entry is last decides Situacao.
		/// </summary>
		public virtual void AdicionarHistorico(HistoricoControleEntrega historicoControleEntrega)
		{
			_historicos.Add(historicoControleEntrega);
			Situacao = Historicos.Last().Situacao;
		}

		/// <summary>
		/// Builds a Pendente entry with local time and the observation "Incluído".
		/// </summary>
		public virtual void AdicionarHistoricoPendente(string nomeUsuario)
		{
			var historico = FluentFactory<HistoricoControleEntregaBuilder>.Init()
				.SetarSituacao(new Pendente())
				.SetarData(DateTime.Now)
				.SetarNomeUsuario(nomeUsuario)
				.SetarObservacao("Incluído")
				.Criar();

			AdicionarHistorico(historico);
		}

		/// <summary>
		/// Replaces the whole history with the given entries. Null or empty input leaves the
		/// current history as it is. Situacao is not recomputed, so it keeps whatever value it had.
		/// </summary>
		public virtual void ProcessarHistorico(IEnumerable<HistoricoControleEntrega> historicos)
		{
			var history = historicos.ToListEmptyWhenNull();
			if (!history.Any())
			{
				return;
			}

			if (_historicos.IsNull())
			{
				_historicos = new List<HistoricoControleEntrega>();
			}

			_historicos.Clear();
			_historicos.AddRange(history);
		}

		/// <summary>
		/// Same replacement rule as ProcessarHistorico, applied to the delivery records.
		/// </summary>
		public virtual void ProcessarRegistrosEntrega(IEnumerable<RegistroEntrega> registrosEntrega)
		{
			var entityRecord = registrosEntrega.ToListEmptyWhenNull();
			if (!entityRecord.Any())
			{
				return;
			}

			if (_registrosEntrega.IsNull())
			{
				_registrosEntrega = new List<RegistroEntrega>();
			}

			_registrosEntrega.Clear();
			_registrosEntrega.AddRange(entityRecord);
		}

		/// <summary>
		/// Allowed only while this control is Pendente. The replacement instance receives this
		/// control's history, which overwrites the "Incluído" entry from its own constructor, and
		/// this control's records. It then gets an "Editado" Pendente entry, so it ends Pendente
		/// and carries the full trail.
		/// </summary>
		public virtual ControleEntrega Atualizar(ControleEntrega controleEntrega, string nomeUsuario)
		{
			AssertionConcern.AssertArgumentTrue(Situacao.Is<Pendente>(), string.Format("{0} {1} não pode ser atualizada.", GetType().Name, Situacao.Descricao));
			AssertionConcern.AssertArgumentNotNull(controleEntrega, string.Format(Messages.exception_NaoPodeSerNulo, "controleEntrega", GetType().Name));

			controleEntrega.ProcessarHistorico(Historicos);
			controleEntrega.ProcessarRegistrosEntrega(RegistrosEntrega);

			controleEntrega.AdicionarHistorico(FluentFactory<HistoricoControleEntregaBuilder>.Init()
				.SetarSituacao(new Pendente())
				.SetarData(DateTime.Now)
				.SetarNomeUsuario(nomeUsuario)
				.SetarObservacao("Editado")
				.Criar());

			return controleEntrega;
		}

		/// <summary>
		/// Requires Pendente. It also requires that every product in the record appears among
		/// Itens. For example, with items {A, B} and a record holding {A, C}, Except leaves {C} and
		/// the assertion fails.
		/// </summary>
		public virtual void AdicionarRegistroEntrega(RegistroEntrega registroEntrega)
		{
			AssertionConcern.AssertArgumentTrue(Situacao.Is<Pendente>(), string.Format("Não é possível adicionar 'Registro de entrega' a um controle de entrega {0}.", Situacao.Descricao.ToLower()));
			AssertionConcern.AssertArgumentTrue(!registroEntrega.Itens.Select(x => x.ProdutoEmpresaReferencia).Except(Itens.Select(x => x.ProdutoEmpresaReferencia)).Any(), string.Format("O 'Registro de entrega' contém itens que não pertecem ao Controle de Entrega número {0}.", Numero));

			// The record is stored before quantities change. If an item update throws, the record
			// is already in the list.
			_registrosEntrega.Add(registroEntrega);

			RegistroEntregaItemProcessar(registroEntrega);

			// Repeats the current Situacao, so the state does not change while the trail logs the
			// user and the person responsible.
			AdicionarHistorico(FluentFactory<HistoricoControleEntregaBuilder>.Init()
				.SetarSituacao(Situacao)
				.SetarData(DateTime.Now)
				.SetarNomeUsuario(registroEntrega.NomeUsuario)
				.SetarObservacao(string.Format("Registro de entrega adicionado\nResposável: {0}", registroEntrega.Responsavel))
				.Criar());
		}

		/// <summary>
		/// For each record line, finds the first control item with the same product and passes it
		/// the delivered and returned quantities. The product check in AdicionarRegistroEntrega
		/// guarantees a match exists. Repeated products in one record are applied once per line.
		/// </summary>
		void RegistroEntregaItemProcessar(RegistroEntrega registroEntrega)
		{
			foreach (var registroEntregaItem in registroEntrega.Itens)
			{
				var quantidadeEntregue = registroEntregaItem.QuantidadeEntregue;
				var quantidadeDevolvida = registroEntregaItem.QuantidadeDevolvida;
				var controleEntregaItem = Itens.FirstOrDefault(x => x.ProdutoEmpresaReferencia.Equals(registroEntregaItem.ProdutoEmpresaReferencia));

				controleEntregaItem.IncrementarQuantidadeEntregue(quantidadeEntregue);
				controleEntregaItem.IncrementarQuantidadeDevolvida(quantidadeDevolvida);
            }
		}

		/// <summary>
		/// Null input is ignored. Cancelado and Concluido entries go to guarded handlers. Any other
		/// situation, such as Pendente, is skipped without error.
		/// </summary>
		public virtual void AlterarSituacao(HistoricoControleEntrega historicoControleEntrega)
		{
			if (historicoControleEntrega.IsNull())
			{
				return;
			}

			if (historicoControleEntrega.Situacao.Is<Cancelado>())
			{
				HistoricoControleEntregaCancelar(historicoControleEntrega);
			}

			if (historicoControleEntrega.Situacao.Is<Concluido>())
			{
				HistoricoControleEntregaConcluir(historicoControleEntrega);
            }
        }

		/// <summary>
		/// Cancelling needs a Pendente control. The entry becomes last, so Situacao turns Cancelado
		/// and later records are refused.
		/// </summary>
		void HistoricoControleEntregaCancelar(HistoricoControleEntrega historicoControleEntrega)
		{
			AssertionConcern.AssertArgumentTrue(Situacao.Is<Pendente>(), string.Format("{0} {1} não pode ser cancelado.", GetType().Name, Situacao.Descricao));

			AdicionarHistorico(historicoControleEntrega);
		}

		/// <summary>
		/// Same guard for completion. Afterwards Situacao is Concluido, and SituacoesDisponiveis
		/// returns nothing.
		/// </summary>
		void HistoricoControleEntregaConcluir(HistoricoControleEntrega historicoControleEntrega)
		{
			AssertionConcern.AssertArgumentTrue(Situacao.Is<Pendente>(), string.Format("{0} {1} não pode ser concluído.", GetType().Name, Situacao.Descricao));

			AdicionarHistorico(historicoControleEntrega);
		}
	}
}
