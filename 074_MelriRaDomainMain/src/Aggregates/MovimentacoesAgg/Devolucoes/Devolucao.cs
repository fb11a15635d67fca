/*
 * Models a product return kept in the "Devolucoes" collection, linking return items to the sales
 * movements they came from. One way to build it is Criar, then the Com* setters, then Build; Build
 * passes the current state to a private constructor that checks company, person and items and
 * derives the movement references and search text. After loading, SetarMovimentacao and
 * SetarPessoa fill the unpersisted Movimentacoes and Pessoa by matching stored ids against
 * candidate arrays. Setting Movimentacoes also links each return item to its matching movement
 * item. The Setar* methods attach sub-records, and Cancelar records a cancellation and raises a
 * domain event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Events.MovimentacoesEv;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using MoreLinq;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Devolucoes
{
    [CollectionName("Devolucoes")]
    public class Devolucao : Entity, IEntityEmpresa
    {
        /// <summary>
        /// Backing field for Movimentacoes, whose setter does more than store the value.
        /// </summary>
        private IEnumerable<Movimentacao> movimentacoesReference;

        /// <summary>
        /// Not persisted; it is rebuilt from the stored ids through SetarMovimentacao.
        /// </summary>
        [BsonIgnore]
        public virtual IEnumerable<Movimentacao> Movimentacoes
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return movimentacoesReference; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                this.movimentacoesReference = value;

                // Without items there is nothing to link, so only the raw sequence is kept.
                if (HelperObject.IsNull(Itens) || !Itens.Any())
                    return;

                foreach (var itemDevolucao in Itens)
                {
                    // For TipoDevolucao 1, an item only looks in movements whose Numero equals its
                    // NumeroDocumento. For any other type it searches every movement, e.g. an item
                    // with NumeroDocumento 15 checks only movement 15 under type 1, but checks all
                    // movements under type 0.
                    var movimentacoesCorrespondentes = TipoDevolucao.Equals(1)
                        ? movimentacoesReference.Where(x => x.Numero.Equals(itemDevolucao.NumeroDocumento))
                        : movimentacoesReference;

                    foreach (var movimentacao in movimentacoesCorrespondentes)
                    {
                        // A movement item matches on Numero equal to NumeroItem and counts only if
                        // it is not cancelled, or if it was cancelled by a return.
                        var itemMovimentacao =
                            movimentacao.Itens.FirstOrDefault(x => x.Numero.Equals(itemDevolucao.NumeroItem) &&
                                (!x.Cancelado || HelperObject.To<ItemDocumentoAuxiliarSaidaProduto>(x).CanceladoPorDevolucao));

                        // The flag is rewritten for every movement visited, so the last movement
                        // decides it. ComItem runs only on a match. With two movements where only
                        // the first has the item, the item is linked to the first movement's item
                        // and ends with ComCancelado(true).
                        itemDevolucao.ComCancelado(HelperObject.IsNull(itemMovimentacao));
                        if (HelperObject.IsNotNull(itemMovimentacao)) itemDevolucao.ComItem(itemMovimentacao);
                    }
                }
            }
        }

        /// <summary>
        /// Not persisted; SetarPessoa resolves it by PessoaReferencia, and it stays null when
        /// nothing matches.
        /// </summary>
        [BsonIgnore]
        public virtual Pessoa Pessoa { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        /// <summary>
        /// Ids kept as strings; SetarMovimentacao parses them back with TryParseReferencia.
        /// </summary>
        public virtual IEnumerable<string> MovimentacoesReferencia
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set;
        }
        /// <summary>
        /// ComMovimentacaoReferencia keeps this only for TipoDevolucao 0; the validating
        /// constructor takes it from the first movement.
        /// </summary>
        public virtual ObjectId MovimentacaoReferencia { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        [Index("EmpresaReferencia")]
        public virtual ObjectId EmpresaReferencia { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        public virtual ObjectId PessoaReferencia { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        public virtual RegistroVendaCancelamento Cancelamento { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        public virtual CreditoDevolucao CreditoDevolucao { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        public virtual NotaDevolucao NotaDevolucao { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        public virtual AjusteEstoqueMei AjusteEstoqueMei { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        public virtual HistoricoDavDevolvido HistoricoDavDevolvido { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        public virtual IEnumerable<ItemDevolucao> Itens { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        public virtual string NomeUsuario { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        public virtual int TipoDevolucao { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        /// <summary>
        /// Derived: a return counts as cancelled once a Cancelamento record exists.
        /// </summary>
        public virtual bool Cancelado { [MethodImpl(MethodImplOptions.NoInlining)] get { return Cancelamento.IsNotNull(); } }

        /// <summary>
        /// Returns 0 when Itens is null. An empty list also sums to 0.
        /// </summary>
        public virtual decimal Total { [MethodImpl(MethodImplOptions.NoInlining)] get { return Itens?.Sum(x => x.Total) ?? 0; } }

        public virtual decimal TotalCredito { [MethodImpl(MethodImplOptions.NoInlining)] get { return Itens?.Sum(x => x.TotalCredito) ?? 0; } }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Devolucao()
        {
            // Entry point for the fluent setters; Build must be called to get a validated
            // instance.
            this.SetBuilder(this);
        }

        /// <summary>
        /// Validating constructor, reached only through Build. movimentacoes must be non-null with
        /// at least one element, and that first element must have a Pessoa, or the lines below
        /// fail.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Devolucao(ObjectId pessoaReferencia,
                          ObjectId empresaReferencia,
                          IEnumerable<Movimentacao> movimentacoes,
                          IEnumerable<ItemDevolucao> itens,
                          string nomeusuario,
                          int tipoDevolucao,
                          bool ativo,
                          TimeSpan versao,
                          ObjectId id)
            : base(ativo, versao, id)
        {
            // A null item list becomes empty, so the Any check below reports invalid Itens instead
            // of failing on null.
            var itensReferencia = itens.ToListEmptyWhenNull();

            AssertionConcern.AssertArgumentFalse(empresaReferencia.IsDefaultOrEmpty(),
                string.Format(Messages.exception_Invalido, "EmpresaReferencia", GetType().Name));

            AssertionConcern.AssertArgumentFalse(pessoaReferencia.IsDefaultOrEmpty(),
                string.Format(Messages.exception_Invalido, "PessoaReferencia", GetType().Name));

            AssertionConcern.AssertArgumentTrue(itensReferencia.Any(),
               string.Format(Messages.exception_Invalido, "Itens", GetType().Name));

            // This is assigned before Itens. On this new instance the setter therefore finds Itens
            // unset and skips item linking.
            Movimentacoes = movimentacoes;
            EmpresaReferencia = empresaReferencia;
            PessoaReferencia = pessoaReferencia;
            MovimentacaoReferencia = movimentacoes.FirstOrDefault().Id;
            // Here default ids become empty strings, whereas ComMovimentacoesReferencia uses plain
            // ToString.
            MovimentacoesReferencia = movimentacoes.Select(x => x.Id.ToStringEmptyWhenDefault());
            NomeUsuario = nomeusuario;
            Itens = itensReferencia;
            TipoDevolucao = tipoDevolucao;

            // Search text collects this id, the first movement's number and that movement's person
            // search data.
            this.AdicionarInformacaoPesquisa(this.Id.ToStringEmptyWhenDefault());
            this.AdicionarInformacaoPesquisa(movimentacoes.FirstOrDefault().Numero.ToString());
            this.AdicionarInformacaoPesquisa(movimentacoes.FirstOrDefault().Pessoa.InformacoesPesquisa);
        }

        /// <summary>
        /// Returns a new validated instance from the current values. Pessoa and the sub-records
        /// (Cancelamento, CreditoDevolucao, NotaDevolucao, AjusteEstoqueMei, HistoricoDavDevolvido)
        /// are not carried over. MovimentacaoReferencia is recomputed from the first movement.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Devolucao Build()
        {
            return new Devolucao(PessoaReferencia, EmpresaReferencia, Movimentacoes,
                Itens, NomeUsuario, TipoDevolucao, Ativo, Versao, Id);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Devolucao Criar()
        {
            return new Devolucao();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Devolucao ComEmpresaReferencia(ObjectId empresareferencia)
        {
            EmpresaReferencia = empresareferencia;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Devolucao ComMovimentacaoReferencia(Movimentacao movimentacao)
        {
            // Reads TipoDevolucao, so ComTipoDevolucao must run first. Under type 0 a null
            // movement gives ObjectId.Empty, and every other type stores Empty.
            MovimentacaoReferencia = TipoDevolucao.Equals(0) ? movimentacao?.Id ?? ObjectId.Empty : ObjectId.Empty;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Devolucao ComMovimentacoesReferencia(params Movimentacao[] movimentacoes)
        {
            MovimentacoesReferencia = movimentacoes.Select(x => x.Id.ToString());
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Devolucao ComItens(IEnumerable<ItemDevolucao> itens)
        {
            Itens = itens;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Devolucao ComNomeUsuario(string nomeusuario)
        {
            NomeUsuario = nomeusuario;
            return this;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Devolucao ComId(ObjectId id)
        {
            Id = id;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Devolucao ComVersao(TimeSpan versao)
        {
            Versao = versao;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Devolucao ComAtivo(bool ativo)
        {
            Ativo = ativo;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Devolucao ComTipoDevolucao(int tipoDevolucao)
        {
            TipoDevolucao = tipoDevolucao;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Devolucao ComPessoaReferencia(ObjectId pessoaReferencia)
        {
            PessoaReferencia = pessoaReferencia;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Devolucao SetarMovimentacao(params Movimentacao[] movimentacoes)
        {
            // Builds a sequence headed by MovimentacaoReferencia, followed by the parsed string
            // references. When the string list is null, only the single reference is used.
            var movimentacoesReferencias = MovimentacaoReferencia.Concat(MovimentacoesReferencia?.Select(x => HelperObjectId.TryParseReferencia(x)) ?? new List<ObjectId>());

            // Keeps only candidates whose Id is referenced. Assigning the result runs the setter,
            // which links items.
            Movimentacoes = movimentacoes.Where(m => movimentacoesReferencias.Contains(m.Id)).ToArray();

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Devolucao SetarPessoa(params Pessoa[] pessoas)
        {
            // A null array or no matching Id leaves Pessoa null.
            Pessoa = pessoas?.FirstOrDefault(a => a.Id.Equals(PessoaReferencia));

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Devolucao SetarCreditoCliente(string nomeUsuario)
        {
            // Replaces any earlier credit record with a fresh one for this user.
            CreditoDevolucao = CreditoDevolucao.Criar().ComNomeUsuario(nomeUsuario);

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Devolucao SetarNotaDevolucao(string nomeUsuario, ObjectId movimentacaoReferencia)
        {
            // The referenced movement is added to the search text before the note is created.
            AdicionarInformacaoPesquisa(movimentacaoReferencia.ToStringEmptyWhenDefault());

            NotaDevolucao = NotaDevolucao.Criar().ComNomeUsuario(nomeUsuario).ComMovimentacaoReferencia(movimentacaoReferencia);

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Devolucao SetarAjusteEstoqueMei(string nomeUsuario, ObjectId movimentacaoReferencia)
        {
            AdicionarInformacaoPesquisa(movimentacaoReferencia.ToStringEmptyWhenDefault());

            // movimentacaoReferencia only feeds the search text here; the adjustment record gets
            // just the user name.
            AjusteEstoqueMei = AjusteEstoqueMei.Criar().ComNomeUsuario(nomeUsuario);

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Cancelar(string usuarioIdentityNomeUsuario)
        {
            // Uses local time. The event is raised after Cancelamento is set, so handlers see
            // Cancelado as true.
            Cancelamento = RegistroVendaCancelamento.Criar()
                .ComDataHora(DateTime.Now).ComNomeUsuario(usuarioIdentityNomeUsuario);

            DomainEvent.Raise(new CancelouRegistroDevolucaoEvent(this));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Devolucao SetarDavAjustado(string nomeUsuario,
            IEnumerable<string> movimentacoesReferencia)
        {
            // Each call replaces the history with a new record stamped with the current local
            // time.
            HistoricoDavDevolvido = HistoricoDavDevolvido.Criar()
                .ComData(DateTime.Now).ComNomeUsuario(nomeUsuario)
                .ComMovimentacoesReferencia(movimentacoesReferencia);
            return this;
        }
    }
}
