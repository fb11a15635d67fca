/*
 * Models a pre-sale document that reserves stock, carries a payment or receipt and a sale's
 * contact, seller and price table, and moves through situations recorded as history entries. The
 * constructor stores these fields and adds the phone and the seller's name words to the search
 * information. Stock reservation and release go through the product items that are not cancelled,
 * but only while the document is neither Concluido nor Inutilizado. Every history added through
 * the Historico overload is also checked for Inutilizado, which may raise InutilizouPreVendaEvent.
 * Only Aguardando offers any further situation, and that situation is Inutilizado.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Events.MovimentacoesEv;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{
    public class PreVenda : Movimentacao, IMovimentacaoSaidaReservaEstoque, IDocumentoVenda, ITornarPendente, IMovimentacaoPagamentoRecebimento
    {
        /// <summary>
        /// Backing value for PagamentoRecebimento; may hold null, which the getter covers with a
        /// fallback.
        /// </summary>
        private IPagamentoRecebimento _pagamentoRecebimento;

        #region Constructors

        public PreVenda(long numero, DateTime dataHoraEmissao, PessoaHistorico pessoa, PessoaHistorico empresa, IEnumerable<IItem> itens,
            string nomeUsuario, string telefoneConsumidor, PessoaHistorico vendedor,
            TabelaPreco tabelaPreco, decimal totalDescontoAplicado, decimal totalOutrasDespesas,
            string observacao, IEnumerable<Autorizacao> autorizacoes, IPagamentoRecebimento recebimento,
            bool ativo, TimeSpan versao, ObjectId id = new ObjectId())
            : base(numero, dataHoraEmissao, pessoa, empresa, itens, totalDescontoAplicado, totalOutrasDespesas, nomeUsuario, autorizacoes, false, ativo, versao, id)
        {

            TelefoneConsumidor = telefoneConsumidor;
            Vendedor = vendedor;
            TabelaPreco = tabelaPreco;
            Observacao = observacao;
            PagamentoRecebimento = recebimento;

            AdicionarInformacaoPesquisa(telefoneConsumidor);
            // Split with no arguments breaks the seller's name on whitespace, so each word is
            // searchable; with no seller, null is passed.
            AdicionarInformacaoPesquisa(Vendedor?.Nome.Split());

        }

        #endregion
        #region Propriedades

        public virtual string Observacao { get; protected set; }

        public virtual string TelefoneConsumidor { get; protected set; }

        public virtual PessoaHistorico Vendedor { get; protected set; }

        public virtual TabelaPreco TabelaPreco { get; protected set; }

        public override TipoMovimentacao Tipo => TipoMovimentacao.PreVenda;

        public virtual IPagamentoRecebimento PagamentoRecebimento
        {
            // A new Recebimento with an empty parcel list is built on every read and passed to
            // HelperObject.IsNullUse as the fallback.
            get { return HelperObject.IsNullUse<IPagamentoRecebimento>(_pagamentoRecebimento, new Recebimento(new List<ParcelaRecebimento>())); }
            protected set { _pagamentoRecebimento = value; }
        }

        public override IEnumerable<SituacaoMovimentacao> SituacoesDisponiveis
        {
            get
            {
                var situacoes = new List<SituacaoMovimentacao>();
                // Any situation other than Aguardando yields an empty list, so no transition is
                // offered.
                if (Situacao is Aguardando)
                    situacoes.AddRange(new SituacaoMovimentacao[] { new Inutilizado() });
                return situacoes; //Não tem aguardando anulado pois criaria NFs vazias
            }
        }

        #endregion

        #region Métodos
        public virtual IEnumerable<EstoqueQuantidadeReserva> IncrementarQuantidadesReservadas()
        {
            // The situation is checked when this method is called, but the SelectMany runs lazily,
            // so the stock calls happen only when the caller enumerates the result.
            if (Situacao is Concluido || Situacao is Inutilizado)
                return Enumerable.Empty<EstoqueQuantidadeReserva>();
            else
                return Itens.OfType<IItemDocumentoAuxiliarProduto>().Where(x => !x.Cancelado).SelectMany(a => a.EstoqueMovimentacao.IncrementarQuantidadesReservadas(this, a));
        }

        public virtual IEnumerable<EstoqueQuantidadeReserva> DecrementarQuantidadesReservadas()
        {
            // Same guard and lazy evaluation as the increment, so releasing mirrors reserving item
            // by item.
            if (Situacao is Concluido || Situacao is Inutilizado)
                return Enumerable.Empty<EstoqueQuantidadeReserva>();
            else
                return Itens.OfType<IItemDocumentoAuxiliarProduto>().Where(x => !x.Cancelado).SelectMany(a => a.EstoqueMovimentacao.DecrementarQuantidadesReservadas(this, a));
        }

        public virtual void SetarImportadoDocumentoFiscal(string nomeUsuario)
        {
            AdicionarHistorico(new ImportadoDocumentoFiscal(), nomeUsuario, "Importado para documento fiscal");
        }

        public virtual void SetarInutilizada(string nomeUsuario)
        {
            // Records Inutilizado through the three-argument overload with a note saying all items
            // were cancelled when imported to a fiscal document.
            AdicionarHistorico(new Inutilizado(), nomeUsuario, "Importado para documento fiscal com todos os itens cancelados");
        }

        public override void AdicionarHistorico(Historico historico)
        {
            base.AdicionarHistorico(historico);
            // Runs after the base call, so the history is already added before the Inutilizado
            // check.
            VerificarInutilizacao(historico);
        }

        private void VerificarInutilizacao(Historico historico)
        {
            // Histories with any other situation end here.
            if (!historico.SituacaoMovimentacao.Is<Inutilizado>())
                return;

            // If the current situation is already Inutilizado, the assertion fails with a message
            // built from the type name and the situation's lowercased description, ending in "não
            // pode ser inutilizado.".
            AssertionConcern.AssertArgumentFalse(Situacao.Is<Inutilizado>(), string.Format("{0} {1} não pode ser inutilizado.", GetType().Name, Situacao.Descricao.ToLower()));
            AdicionarHistorico(historico.SituacaoMovimentacao, historico.NomeUsuario, historico.Observacao);

            // The event is raised only when the situation is Inutilizado after that history has
            // been recorded.
            if (Situacao.Is<Inutilizado>())
                DomainEvent.Raise(new InutilizouPreVendaEvent(this));
        }

        protected override MovimentacaoFactory IniciarFactory(string nomeUsuario)
        {
            // Extends the base factory with the pre-sale fields, so a document built from it keeps
            // the phone, seller, price table and note.
            return base.IniciarFactory(nomeUsuario)
                .SetarTelefoneConsumidor(TelefoneConsumidor)
                .SetarVendedor(Vendedor)
                .SetarTabelaPreco(TabelaPreco)
                .SetarObservacao(Observacao);
        }

        public virtual void TornarPendente(Historico historico)
        {
            // Situations that do not implement IPendente are ignored and nothing is recorded.
            if (!historico.SituacaoMovimentacao.Is<IPendente>())
                return;
            AdicionarHistorico(historico.SituacaoMovimentacao, historico.NomeUsuario, historico.Observacao);
        }
        #endregion
        #region Construtores Adicionais

        /// <summary>
        /// Leaves every property at its default and adds no search information.
        /// </summary>
        public PreVenda()
        {
        }

        #endregion
    }
}
