/*
 * Models a quote: a sale-side auxiliary document with a forecast date that adds payment form,
 * seller, price table, consumer indicators and referenced movements on top of the base document.
 * The main constructor stores these fields, passes everything else to the base with a fixed false
 * for one base argument, and adds the seller's name words to the search information. Status
 * changes enter through the AdicionarHistorico override, which runs the base logic and then four
 * handlers. Each handler acts only on its own target status, asserts the current status allows it,
 * and records the change. SituacoesDisponiveis offers the next statuses, and IniciarFactory
 * carries the quote's own fields into a factory.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FormasPagamento;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesFrete;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Validation;
using System;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{
    public class Orcamento : DocumentoAuxiliarPrevisao, IMovimentacaoVendedor, IMovimentacaoFormaPagamento, IMovimentacaoTabelaPreco, IMovimentacaoSaida, ITipoMovimento, IMovimentacaoIndicadorOperacaoConsumidorFinal, IMovimentacaoIndicadorPresencaComprador
    {
        public Orcamento(IndicadorOperacaoConsumidorFinal indicadorOperacaoConsumidorFinal, long numero, DateTime dataHoraEmissao, PessoaHistorico pessoa, PessoaHistorico empresa, IEnumerable<IItemDocumentoAuxiliar> itens,
            decimal totalDescontoAplicado, decimal totalOutrasDespesas, string nomeUsuario, ModalidadeFrete modalidadeFrete, decimal totalSeguro, string observacao, DateTime dataHoraPrevisao,
            FormaPagamento formaPagamento, PessoaHistorico vendedor, TabelaPreco tabelaPreco, bool origemMobile, bool origemPedirMenu, IEnumerable<Autorizacao> autorizacoes, string observacaoDocumentoImportado, IndicadorPresencaComprador indicadorPresencaComprador, IEnumerable<MovimentacaoReferenciada> movimentacoesReferenciadas, bool ativo, TimeSpan versao, MongoDB.Bson.ObjectId id = default(MongoDB.Bson.ObjectId))
            : base(numero, dataHoraEmissao, pessoa, empresa, itens, totalDescontoAplicado, totalOutrasDespesas, nomeUsuario, modalidadeFrete, totalSeguro, observacao, dataHoraPrevisao, autorizacoes, observacaoDocumentoImportado, false, ativo, versao, id)
        {
            this.OrigemMobile = origemMobile;
            this.FormaPagamento = formaPagamento;
            this.Vendedor = vendedor;
            this.TabelaPreco = tabelaPreco;
            this.IndicadorOperacaoConsumidorFinal = indicadorOperacaoConsumidorFinal;
            this.IndicadorPresencaComprador = indicadorPresencaComprador;
            this.OrigemPedirMenu = origemPedirMenu;
            // The incoming sequence is materialized through the helper, so later reads do not
            // enumerate the caller's sequence again.
            this.MovimentacoesReferenciadas = movimentacoesReferenciadas.ToListEmptyWhenNull();

            // A null seller passes null instead of name parts. Split() with no arguments splits on
            // whitespace, so a seller named "Ana Souza" adds "Ana" and "Souza".
            this.AdicionarInformacaoPesquisa(this.Vendedor?.Nome.Split());
        }

        /// <summary>
        /// Fixed for every instance, so code that switches on Tipo treats any Orcamento as a quote.
        /// </summary>
        public override TipoMovimentacao Tipo => TipoMovimentacao.Orcamento;

        public virtual FormaPagamento FormaPagamento { get; protected set; }

        public virtual PessoaHistorico Vendedor { get; protected set; }

        public virtual TabelaPreco TabelaPreco { get; protected set; }

        public virtual IndicadorOperacaoConsumidorFinal IndicadorOperacaoConsumidorFinal { get; protected set; }

        public virtual IEnumerable<MovimentacaoReferenciada> MovimentacoesReferenciadas { get; protected set; }

        /// <summary>
        /// Built fresh on each read from the current Situacao. Atrasado offers Cancelado or
        /// Aprovado, Aguardando offers Inutilizado or Aprovado, and any other status yields an
        /// empty list.
        /// </summary>
        public override IEnumerable<SituacaoMovimentacao> SituacoesDisponiveis
        {
            get
            {
                var situacoesDisponiveis = new List<SituacaoMovimentacao>();

                if (this.Situacao.IsExactlyObject<Atrasado>())
                {
                    situacoesDisponiveis.Add(new Cancelado());
                    situacoesDisponiveis.Add(new Aprovado());
                }

                if (this.Situacao.IsExactlyObject<Aguardando>())
                {
                    situacoesDisponiveis.Add(new Inutilizado());
                    situacoesDisponiveis.Add(new Aprovado());
                }

                return situacoesDisponiveis;
            }
        }

        #region Historico

        /// <summary>
        /// The base call runs before the handlers. Each handler returns at once unless the
        /// history's status matches its own type, and records through the three-argument
        /// AdicionarHistorico overload rather than this override.
        /// </summary>
        public override void AdicionarHistorico(Historico historico)
        {
            base.AdicionarHistorico(historico);

            this.Inutilizar(historico);
            this.Aprovar(historico);
            this.Cancelar(historico);
            this.TransformadoEmDavDavOs(historico);
        }

        public virtual void Inutilizar(Historico historico)
        {
            if (!historico.SituacaoMovimentacao.Is<Inutilizado>())
                return;

            // Only an already Inutilizado quote is rejected. The message combines the runtime type
            // name with the lowercased description of the current status.
            AssertionConcern.AssertArgumentFalse(this.Situacao.Is<Inutilizado>(), $"{this.GetType().Name} {this.Situacao.Descricao.ToLower()} não pode ser inutilizado.");

            this.AdicionarHistorico(historico.SituacaoMovimentacao, historico.NomeUsuario, historico.Observacao);
        }

        private void Aprovar(Historico historico)
        {
            if (!historico.SituacaoMovimentacao.Is<Aprovado>())
                return;

            // Unlike the other handlers, approval is a positive check: the current status must be
            // Aguardando, and every other current status fails the assertion.
            AssertionConcern.AssertArgumentTrue(this.Situacao.Is<Aguardando>(), $"{this.GetType().Name} {this.Situacao.Descricao.ToLower()} não pode ser aprovado.");

            this.AdicionarHistorico(historico.SituacaoMovimentacao, historico.NomeUsuario, historico.Observacao);
        }

        private void Cancelar(Historico historico)
        {
            if (!historico.SituacaoMovimentacao.Is<Cancelado>())
                return;

            // Cancelling is rejected only when the quote is already Cancelado.
            AssertionConcern.AssertArgumentFalse(this.Situacao.Is<Cancelado>(), $"{this.GetType().Name} {this.Situacao.Descricao.ToLower()} não pode ser cancelado.");

            this.AdicionarHistorico(historico.SituacaoMovimentacao, historico.NomeUsuario, historico.Observacao);
        }

        public virtual void TransformadoEmDavDavOs(Historico historico)
        {
            if (!historico.SituacaoMovimentacao.Is<TransformadoEmDavDavOs>())
                return;

            // A quote already TransformadoEmDavDavOs cannot be transformed again. Other current
            // statuses pass this check.
            AssertionConcern.AssertArgumentFalse(this.Situacao.Is<TransformadoEmDavDavOs>(), $"{this.GetType().Name} {this.Situacao.Descricao.ToLower()} não pode ser transformado em DAV/DAV-OS.");

            this.AdicionarHistorico(historico.SituacaoMovimentacao, historico.NomeUsuario, historico.Observacao);
        }

        #endregion

        /// <summary>
        /// Only AdicionarOrdensGeradas sets this flag, and it only ever sets it to true.
        /// </summary>
        public virtual bool OrdensGeradas { get; protected set; }

        /// <summary>
        /// Records the generated orders as a history entry built with the current Situacao, so the
        /// status stays unchanged while the event is still logged with the user name and a fixed
        /// observation.
        /// </summary>
        public virtual void AdicionarOrdensGeradas(string ordensGeradas, string nomeUsuario)
        {
            this.OrdensGeradas = true;
            this.AdicionarHistoricoSemAlterarSituacao(
                FluentFactory<HistoricoFactory>
                .Init()
                .SetarObservacao("As ordens de produção foram geradas.")
                .SetarSituacaoMovimentacao(this.Situacao)
                .SetarNomeUsuario(nomeUsuario)
                .Criar());
        }

        #region Factory

        /// <summary>
        /// Extends the base factory chain with the quote-specific fields. Without these setters, a
        /// movement produced from this factory would lose the payment form, seller, price table and
        /// both indicators.
        /// </summary>
        protected override MovimentacaoFactory IniciarFactory(string nomeUsuario)
            => base.IniciarFactory(nomeUsuario)
                .SetarFormaPagamento(this.FormaPagamento)
                .SetarVendedor(this.Vendedor)
                .SetarTabelaPreco(this.TabelaPreco)
                .SetarIndicadorOperacaoConsumidorFinal(this.IndicadorOperacaoConsumidorFinal)
                .SetarIndicadorPresencaComprador(this.IndicadorPresencaComprador);

        #endregion

        public virtual IndicadorPresencaComprador IndicadorPresencaComprador { get; protected set; }

        #region Construtores

        /// <summary>
        /// Leaves every property at its default, so MovimentacoesReferenciadas stays null here,
        /// while the main constructor always assigns it.
        /// </summary>
        public Orcamento()
        {
        }

        #endregion
    }
}
