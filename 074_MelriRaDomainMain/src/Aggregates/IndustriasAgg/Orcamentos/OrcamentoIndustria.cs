/*
 * Models an industrial quote that moves through statuses. It starts pending, can expire, be
 * approved or cancelled, and ends concluded once production orders are generated from it. The
 * constructor validates its input, then seeds the status and a first history entry. Every later
 * transition goes through private helpers that check the current status, set `_situacao` and
 * append to `_historicos`, so those two fields always change together. The `Situacao` getter
 * derives expiry from `DataHoraValidade` on each read instead of storing it, so status checks in
 * the transition methods see an expired quote as not pending.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.OrdensProducao;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting;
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
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.Orcamentos
{
    /// <summary>
    /// Stored in the "OrcamentosIndustria" collection. Version and id pass straight to
    /// `EntityVersao`, and `EmpresaReferencia` satisfies `IEntityEmpresa`.
    /// </summary>
    [CollectionName("OrcamentosIndustria")]
    public class OrcamentoIndustria : EntityVersao, IEntityEmpresa
    {
        /// <summary>
        /// Declared as `IList` so transitions can `Add` entries, though it is exposed publicly only
        /// as `IEnumerable`.
        /// </summary>
        private IList<HistoricoOrcamentoIndustria> _historicos;
        /// <summary>
        /// Stored status. The `Situacao` getter may report `Expirado` without ever writing this
        /// field.
        /// </summary>
        private SituacaoMovimentacao _situacao;

        private ObjectId _empresaReferencia;
        private long _numero;
        private DateTime _dataHoraEmissao;
        private DateTime _dataHoraValidade;
        private ObjectId _pessoaReferencia;
        private Pessoa _pessoa;
        private string _observacao;
        private IEnumerable<ItemOrcamentoIndustria> _itens;
        private ObjectId _orcamentoReferencia;
        private IEnumerable<ObjectId> _ordensProducaoGeradas;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public OrcamentoIndustria(long numero, DateTime dataHoraEmissao, DateTime dataHoraValidade, Pessoa pessoa,
            string observacao, string nomeUsuario, ObjectId empresaReferencia, IEnumerable<ItemOrcamentoIndustria> itens,
            TimeSpan versao = new TimeSpan(), ObjectId id = new ObjectId())
            : base(versao, id)
        {
            // The items are turned into a list once, so the `Any` check below and the `Itens`
            // assignment work on the same materialized sequence.
            var itensList = itens.ToListEmptyWhenNull();

            // The number must be at least 1, so 0 or a negative value is rejected.
            AssertionConcern.AssertArgumentRange(numero, 1, long.MaxValue, string.Format(MelriRa.Domain.Main.Resources.Messages.exception_Invalido, "Numero", GetType().Name));
            // `DateTime.MinValue` is the default of an unset `DateTime`, so only an unassigned
            // date fails. No order between emission and validity dates is enforced.
            AssertionConcern.AssertArgumentNotEquals(dataHoraEmissao, DateTime.MinValue, string.Format(MelriRa.Domain.Main.Resources.Messages.exception_Invalido, "DataHoraEmissao", GetType().Name));
            AssertionConcern.AssertArgumentNotEquals(dataHoraValidade, DateTime.MinValue, string.Format(MelriRa.Domain.Main.Resources.Messages.exception_Invalido, "DataHoraValidade", GetType().Name));
            AssertionConcern.AssertArgumentNotNull(pessoa, string.Format(MelriRa.Domain.Main.Resources.Messages.exception_NaoPodeSerNulo, "Pessoa", GetType().Name));
            AssertionConcern.AssertArgumentLength(nomeUsuario, 1, int.MaxValue, string.Format(MelriRa.Domain.Main.Resources.Messages.exception_Invalido, "nomeUsuario", GetType().Name));
            AssertionConcern.AssertArgumentFalse(empresaReferencia.IsDefaultOrEmpty(), string.Format(MelriRa.Domain.Main.Resources.Messages.exception_NaoPodeSerNulo, "EmpresaReferencia", GetType().Name));
            // A quote needs at least one item. An empty sequence fails here.
            AssertionConcern.AssertArgumentTrue(itensList.Any(), string.Format(MelriRa.Domain.Main.Resources.Messages.exception_Invalido, "Itens", GetType().Name));

            Numero = numero;
            DataHoraEmissao = dataHoraEmissao;
            DataHoraValidade = dataHoraValidade;
            Pessoa = pessoa;
            // Both the loaded object and its id are kept. `ShouldSerializePessoa` returning false
            // leaves the id as the persisted link.
            PessoaReferencia = pessoa.Id;
            Observacao = observacao.IsEmptyUseNull();
            EmpresaReferencia = empresaReferencia;
            Itens = itensList;

            // The status is set before the history entry is built, so the first entry records the
            // same `Aguardando` value.
            Situacao = new Aguardando();
            _historicos = new List<HistoricoOrcamentoIndustria>()
                {
                    HistoricoOrcamentoIndustria.Criar()
                        .ComNomeUsuario(nomeUsuario)
                        .ComObservacao("Incluído")
                        .ComSituacao(Situacao)
                        .Build()
                };

            // Search terms are the number, the person's name and the person's tax document.
            this.AdicionarInformacaoPesquisa(this.Numero.ToString());
            this.AdicionarInformacaoPesquisa(this.Pessoa.Nome);
            this.AdicionarInformacaoPesquisa(this.Pessoa.CpfCnpj);
        }

        /// <summary>
        /// Indexed because every quote is scoped to a company.
        /// </summary>
        [IndexAttribute("EmpresaReferencia")]
        public virtual ObjectId EmpresaReferencia
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _empresaReferencia; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set { _empresaReferencia = value; }
        }

        public virtual long Numero
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _numero; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set { _numero = value; }
        }

        public virtual DateTime DataHoraEmissao
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _dataHoraEmissao; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set { _dataHoraEmissao = value; }
        }

        public virtual DateTime DataHoraValidade
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _dataHoraValidade; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set { _dataHoraValidade = value; }
        }

        public virtual ObjectId PessoaReferencia
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _pessoaReferencia; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set { _pessoaReferencia = value; }
        }

        public virtual Pessoa Pessoa
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _pessoa; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set { _pessoa = value; }
        }


        public virtual string Observacao
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _observacao; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set { _observacao = value; }
        }

        public virtual IEnumerable<ItemOrcamentoIndustria> Itens
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _itens; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set { _itens = value; }
        }

        /// <summary>
        /// The setter re-lists its input, so `_historicos` stays a list that transitions can append
        /// to. `Atualizar` relies on this when handing history to another instance.
        /// </summary>
        public virtual IEnumerable<HistoricoOrcamentoIndustria> Historicos
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _historicos; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set { _historicos = value.ToListEmptyWhenNull(); }
        }

        /// <summary>
        /// Indexed on the status code for queries by status. The computed `Expirado` only exists in
        /// memory unless it is persisted from the getter.
        /// </summary>
        [IndexAttribute("Situacao.Codigo")]
        public virtual SituacaoMovimentacao Situacao
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Only a pending quote can expire. Any other stored status is returned unchanged.
                if (!_situacao.IsExactlyObject<Aguardando>())
                    return _situacao;

                var dataHoraValidade = DataHoraValidade;

                // Only the calendar date is compared. With validity on the 10th, the quote is
                // still pending on the 10th and reads as `Expirado` from the 11th. Each read
                // returns a new `Expirado`, and `_situacao` stays `Aguardando`.
                if (dataHoraValidade.Date < DateTime.Today)
                    return new Expirado();

                return _situacao;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set { _situacao = value; }
        }

        public virtual ObjectId OrcamentoReferencia
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _orcamentoReferencia; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set { _orcamentoReferencia = value; }
        }

        /// <summary>
        /// Lists the statuses a user may move to next.
        /// </summary>
        public virtual IEnumerable<SituacaoMovimentacao> SituacoesDisponiveis
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Uses the computed `Situacao`, so an expired quote offers no transitions, just
                // like an approved, cancelled or concluded one.
                if (!Situacao.Is<Aguardando>())
                    return Enumerable.Empty<SituacaoMovimentacao>();

                var situacoesPermitidas = new List<SituacaoMovimentacao>()
                    {
                        new Cancelado(),
                        new Aprovado()
                    };

                return situacoesPermitidas;
            }
        }

        /// <summary>
        /// Recomputed on every read from the current items. A quote whose items each total 10 and
        /// 15 gives 25.
        /// </summary>
        public virtual Decimal Total => Itens.Sum(x => x.Total);

        /// <summary>
        /// By the `ShouldSerialize` naming convention, serializers that honour it omit `Pessoa` and
        /// keep only `PessoaReferencia`.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Boolean ShouldSerializePessoa() => false;

        public virtual IEnumerable<ObjectId> OrdensProducaoGeradas
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _ordensProducaoGeradas; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set { _ordensProducaoGeradas = value; }
        }

        /// <summary>
        /// Edits are accepted only while the computed status is pending, so an expired quote cannot
        /// be edited. The status check runs before the null check on the argument. The "Editado"
        /// entry is appended to this instance's list, and that list is handed to the incoming
        /// quote, which is returned. This instance's other fields are not changed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual OrcamentoIndustria Atualizar(OrcamentoIndustria orcamentoIndustria, string nomeUsuario)
        {
            AssertionConcern.AssertArgumentTrue(Situacao.Is<Aguardando>(), string.Format("Orçamento {0} {1}", Situacao.Descricao, "não pode ser atualizado."));
            AssertionConcern.AssertArgumentNotNull(orcamentoIndustria, string.Format(MelriRa.Domain.Main.Resources.Messages.exception_NaoPodeSerNulo, "orcamentoIndustria", this.GetType().Name));

            _historicos.Add(HistoricoOrcamentoIndustria.Criar()
                .ComSituacao(new Aguardando())
                .ComObservacao("Editado")
                .ComNomeUsuario(nomeUsuario)
                .Build());

            // Gives the replacement the full history, including the entry just added, since its
            // own constructor seeded only an "Incluído" entry.
            orcamentoIndustria.Historicos = _historicos;

            return orcamentoIndustria;
        }

        /// <summary>
        /// Entry point for external status changes. Only `Concluido` and `Cancelado` entries have
        /// an effect. Entries with any other status, `Aprovado` included, are ignored without
        /// error.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void AdicionarHistorico(HistoricoOrcamentoIndustria historicoOrcamentoIndustria)
        {
            AdicionarHistoricoConcluido(historicoOrcamentoIndustria);
            AdicionarHistoricoCancelado(historicoOrcamentoIndustria);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AdicionarHistoricoConcluido(HistoricoOrcamentoIndustria historico)
        {
            if (!historico.Situacao.Is<Concluido>())
                return;

            // Conclusion is allowed only from `Aprovado`. The message embeds the current status
            // description in lower case.
            AssertionConcern.AssertArgumentTrue(this.Situacao.Is<Aprovado>(), string.Format("{0} {1} não pode ser concluído.", this.GetType().Name, this.Situacao.Descricao.ToLower()));

            AdicionarSituacao(historico);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AdicionarHistoricoCancelado(HistoricoOrcamentoIndustria historico)
        {
            if (!historico.Situacao.Is<Cancelado>())
                return;

            // Cancellation is allowed only from pending. Because the computed status is checked,
            // an expired quote cannot be cancelled.
            AssertionConcern.AssertArgumentTrue(this.Situacao.Is<Aguardando>(), string.Format("{0} {1} não pode ser cancelado.", this.GetType().Name, this.Situacao.Descricao.ToLower()));

            AdicionarSituacao(historico);
        }

        /// <summary>
        /// Reached only through `Aprovar` and `ComMovimentacaoReferencia`, not through
        /// `AdicionarHistorico`. Approval requires a pending, unexpired quote.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AdicionarHistoricoAprovado(HistoricoOrcamentoIndustria historico)
        {
            if (!historico.Situacao.Is<Aprovado>())
                return;

            AssertionConcern.AssertArgumentTrue(this.Situacao.Is<Aguardando>(), string.Format("{0} {1} não pode ser aprovado.", this.GetType().Name, this.Situacao.Descricao.ToLower()));

            AdicionarSituacao(historico);
        }

        /// <summary>
        /// Performs no checks of its own. Callers decide whether the transition is allowed before
        /// calling it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AdicionarSituacao(HistoricoOrcamentoIndustria historico)
        {
            this.Situacao = historico.Situacao;

            this._historicos.Add(historico);
        }

        /// <summary>
        /// The transition runs first, so if the pending check fails, the items are not replaced. On
        /// success, this quote takes over the items of the given quote.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Aprovar(OrcamentoIndustria orcamentoIndustria, String nomeUsuario)
        {
            this.AdicionarHistoricoAprovado(HistoricoOrcamentoIndustria.Criar().ComObservacao("Aprovado").ComNomeUsuario(nomeUsuario).ComSituacao(new Aprovado()).Build());

            Itens = orcamentoIndustria.Itens;
        }

        /// <summary>
        /// Builds one production order per item, optionally preceded by orders for produced raw
        /// materials. It then marks the quote `Concluido` and records the ids of every order
        /// returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual IEnumerable<OrdemProducao> GerarOrdensProducao(String nomeUsuario, Func<ObjectId, long> obterNumeroOrdemProducao,
            Boolean gerarOrdemProducaoMateriaPrimaProduzida, IEnumerable<ProdutoServicoEmpresa> produtosServicosEmpresa)
        {
            var outrasOrdensProducao = new List<OrdemProducao>();

            foreach (var item in Itens)
            {
                // The number callback is called once per item for the main order, and may be
                // called again inside raw-material generation. Three items therefore draw at least
                // three numbers.
                var numeroOrdemProducao = obterNumeroOrdemProducao(EmpresaReferencia);

                var ordemProducao = FluentFactory<OrdemProducaoFactory>.Init()
                    .SetarNumero(numeroOrdemProducao)
                    .SetarDataHoraEmissao(DateTime.Now)
                    .SetarDescricao($"Orçamento {Numero} - {item.Descricao}")
                    .SetarFichaTecnica(item.FichaTecnica)
                    .SetarQuantidade(item.Quantidade)
                    .SetarProdutoProduzidoReferencia(item.ProdutoProduzidoReferencia.ToString())
                    .SetarProdutoProduzidoDescricao(string.Format("{0}-{1}", item.CodigoInterno, item.Descricao))
                    .SetarEmpresaReferencia(EmpresaReferencia.ToString())
                    .SetarOrcamentoIndustriaReferencia(base.Id.ToString())
                    .SetarNomeUsuario(nomeUsuario)
                    .Criar();

                // The raw-material orders are added to the result before their parent order.
                if (gerarOrdemProducaoMateriaPrimaProduzida)
                {
                    outrasOrdensProducao.AddRange(ordemProducao.GerarOrdemProducaoMateriaPrimaProduzida(obterNumeroOrdemProducao, produtosServicosEmpresa));
                }

                // The order's parent reference is set to its own id, marking it as the root of its
                // group.
                ordemProducao.SetarOrdemProducaoReferenciaParent(ordemProducao.Id);

                outrasOrdensProducao.Add(ordemProducao);
            }

            // The entry goes straight to `AdicionarSituacao`, so the `Aprovado` requirement in
            // `AdicionarHistoricoConcluido` is not applied on this path.
            var novoHistorico = HistoricoOrcamentoIndustria.Criar().ComObservacao("Geradas ordens de produção").ComNomeUsuario(nomeUsuario).ComSituacao(new Concluido()).Build();

            this.AdicionarSituacao(novoHistorico);

            // Ids of all returned orders are kept, raw-material orders included, and they replace
            // any earlier list.
            this.OrdensProducaoGeradas = outrasOrdensProducao.Select(x => x.Id).ToListEmptyWhenNull();

            return outrasOrdensProducao;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void ComMovimentacaoReferencia(Orcamento orcamento, String nomeUsuario)
        {
            // The link is assigned before the approval check runs, so it is already set even if
            // that check rejects the approval.
            this.OrcamentoReferencia = orcamento.Id;

            this.AdicionarHistoricoAprovado(HistoricoOrcamentoIndustria.Criar().ComSituacao(new Aprovado()).ComObservacao(String.Format("Gerado a partir da movimentação 'Orçamento {0}'.", orcamento.Numero)).ComNomeUsuario(nomeUsuario).Build());
        }

        /// <summary>
        /// Builds an instance with no validation. All fields keep their defaults, `_historicos`
        /// stays null and no search terms are added.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public OrcamentoIndustria()
        {
        }
    }
}
