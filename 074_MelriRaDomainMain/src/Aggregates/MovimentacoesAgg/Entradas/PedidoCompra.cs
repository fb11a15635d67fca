/*
 * Models a purchase order, an entry-side forecast document that carries a payment method and moves
 * through a small status workflow. The constructor hands the shared document data to
 * DocumentoAuxiliarPrevisao and keeps FormaPagamento itself. SituacoesDisponiveis lists the
 * statuses reachable from the current Situacao. AdicionarHistorico enforces the transitions when a
 * history entry arrives. IniciarFactory passes FormaPagamento on to the MovimentacaoFactory that
 * the base starts.
 */
using System;
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FormasPagamento;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesFrete;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas
{
    public class PedidoCompra : DocumentoAuxiliarPrevisao, IMovimentacaoEntrada, ITipoMovimento, IMovimentacaoFormaPagamento
    {
        /// <summary>
        /// Passes a fixed false to the base in the slot after observacaoDocumentoImportado, so
        /// callers cannot change it. Only id has a default; ativo and versao must be supplied.
        /// </summary>
        public PedidoCompra(long numero, DateTime dataHoraEmissao, PessoaHistorico pessoa, PessoaHistorico empresa, IEnumerable<IItemDocumentoAuxiliar> itens, decimal totalDescontoAplicado, decimal totalOutrasDespesas, string nomeUsuario, ModalidadeFrete modalidadeFrete, decimal totalSeguro, string observacao, DateTime dataHoraPrevisao, FormaPagamento formaPagamento, IEnumerable<Autorizacao> autorizacoes, string observacaoDocumentoImportado, bool ativo, TimeSpan versao, ObjectId id = new ObjectId()) : base(numero, dataHoraEmissao, pessoa, empresa, itens, totalDescontoAplicado, totalOutrasDespesas, nomeUsuario, modalidadeFrete, totalSeguro, observacao, dataHoraPrevisao, autorizacoes, observacaoDocumentoImportado, false, ativo, versao, id)
        {
            FormaPagamento = formaPagamento;
        }

        public override TipoMovimentacao Tipo
        {
            get { return TipoMovimentacao.PedidoCompra; }
        }

        public virtual FormaPagamento FormaPagamento { get; protected set; }

        /// <summary>
        /// Rebuilt on every read from Situacao. Aguardando offers Aprovado, Cancelado and Recebido,
        /// and Aprovado offers Cancelado and Recebido. Any other status yields an empty list.
        /// </summary>
        public override IEnumerable<SituacaoMovimentacao> SituacoesDisponiveis
        {
            get
            {
                var situacoesDisponiveis = new List<SituacaoMovimentacao>();
                if (HelperObject.Is<Aguardando>(Situacao))
                    situacoesDisponiveis.AddRange(new SituacaoMovimentacao[] { new Aprovado(), new Cancelado(), new Recebido() });
                if (HelperObject.Is<Aprovado>(Situacao))
                    situacoesDisponiveis.AddRange(new SituacaoMovimentacao[] { new Cancelado(), new Recebido() });
                return situacoesDisponiveis;
            }
        }

        /// <summary>
        /// Checks the requested status against the current Situacao before recording it through the
        /// three-argument AdicionarHistorico overload. A history whose status is none of Aprovado,
        /// Cancelado or Recebido is dropped with no error and no record.
        /// </summary>
        public override void AdicionarHistorico(Historico historico)
        {
            if (HelperObject.Is<Aprovado>(historico.SituacaoMovimentacao))
            {
                // Approval is allowed only from Aguardando. Approving an order that is already
                // Aprovado fails with a message built from the type name and the lower-cased
                // current description.
                AssertionConcern.AssertArgumentTrue(HelperObject.Is<Aguardando>(Situacao), string.Format("{0} {1} não pode ser aprovado.", GetType().Name, Situacao.Descricao.ToLower()));
                AdicionarHistorico(historico.SituacaoMovimentacao, historico.NomeUsuario, historico.Observacao);
                return;
            }
            if (HelperObject.Is<Cancelado>(historico.SituacaoMovimentacao))
            {
                // Cancellation is checked against the IPendente interface rather than specific
                // statuses, so any current status implementing it may be cancelled.
                AssertionConcern.AssertArgumentTrue(HelperObject.Is<IPendente>(Situacao), string.Format("{0} {1} não pode ser cancelado.", GetType().Name, Situacao.Descricao.ToLower()));
                AdicionarHistorico(historico.SituacaoMovimentacao, historico.NomeUsuario, historico.Observacao);
                return;
            }
            if (HelperObject.Is<Recebido>(historico.SituacaoMovimentacao))
            {
                // Receipt is refused only when the current status implements
                // IPedidoCompraConcluido; every other status is accepted. This branch has no
                // return, which has no effect because it is the last check.
                AssertionConcern.AssertArgumentFalse(HelperObject.Is<IPedidoCompraConcluido>(Situacao), string.Format("{0} {1} não pode ser recebido.", GetType().Name, Situacao.Descricao.ToLower()));
                AdicionarHistorico(historico.SituacaoMovimentacao, historico.NomeUsuario, historico.Observacao);
            }
        }

        /// <summary>
        /// Chains SetarFormaPagamento onto the base factory, so the factory started from this order
        /// also receives its FormaPagamento.
        /// </summary>
        protected override MovimentacaoFactory IniciarFactory(string nomeUsuario)
        {
            return base.IniciarFactory(nomeUsuario).SetarFormaPagamento(FormaPagamento);
        }

        /// <summary>
        /// Sets nothing, so FormaPagamento stays unset by this class.
        /// </summary>
        public PedidoCompra()
        {
            
        }
    }
}
