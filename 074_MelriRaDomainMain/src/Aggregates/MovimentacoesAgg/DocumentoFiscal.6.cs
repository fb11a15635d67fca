/*
 * Keeps a fiscal document's lifecycle in step with its payments and stock. Tax totals are summed
 * over the service items only, and the set of allowed next situations depends on the current one.
 * Cancelling and completing both write a history entry or check earlier ones, then settle payment
 * instalments, update product stock and raise a domain event, in that order. An NFC-e that has an
 * origin document skips the payment, stock and event steps in both flows. Adding any history entry
 * also moves the current situation to match that entry.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Linq;
    using MelriRa.Domain.Core.Events;
    using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
    using MelriRa.Domain.Main.Events.MovimentacoesEv;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.IoC.Services.Local;
    using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
    using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
    using MelriRa.Infrastructure.Crosscutting.Utils.Converters.XmlElementConverter;
    using MelriRa.Infrastructure.Data.Repository.Local.Repository.Local.Queries;

    public abstract partial class DocumentoFiscal : DocumentoAuxiliar, IMovimentacaoEfetivacao
    {
        /// <summary>
        /// Sums TotalInss only over service items whose RetInssIncide is Sim; items of any other
        /// type are ignored.
        /// </summary>
        public virtual decimal InssRetido => this.Itens.OfType<IItemDocumentoFiscalServico>().Where(p => p.RetInssIncide == Enums.LogicaIncidencia.Sim).Sum(p => p.TotalInss);

        /// <summary>
        /// Ret5287ServIr is nullable, so Sum yields a nullable total that skips null items, and the
        /// coalesce turns a null total into zero.
        /// </summary>
        public virtual decimal IrrfServicosRetidoNaFonte => this.Itens.OfType<IItemDocumentoFiscalServico>().Where(p => p.Ret5287ServIrIncide == Enums.LogicaIncidencia.Sim).Sum(p => p.Ret5287ServIr) ?? 0M;

        public virtual decimal TotalDeducoesServicos => this.Itens.OfType<IItemDocumentoFiscalServico>().Sum(p => p.TotalDeducao);

        /// <summary>
        /// Each item's PercentualDeducao is applied to the document-wide ISSQN base, not to an item
        /// base. For example, a base of 1000 with items at 10% and 5% gives 100 + 50 = 150.
        /// </summary>
        public virtual decimal TotalDeducoesServicosCalculado => this.Itens.OfType<IItemDocumentoFiscalServico>().Sum(p => this.TotalBaseCalculoIssqn * p.PercentualDeducao / 100);

        public virtual decimal IssRetido => this.Itens.OfType<IItemDocumentoFiscalServico>().Where(p => p.RetIssIncide == Enums.LogicaIncidencia.Sim).Sum(p => p.TotalIss);

        public virtual decimal BaseCalculoPisServicos => this.Itens.OfType<IItemDocumentoFiscalServico>().Sum(p => p.BaseCalculoPis ?? 0M);

        public virtual decimal BaseCalculoCofinsServicos => this.Itens.OfType<IItemDocumentoFiscalServico>().Sum(p => p.BaseCalculoCofins ?? 0M);

        public virtual decimal TotalCsll => this.Itens.OfType<IItemDocumentoFiscalServico>().Sum(p => p.TotalCsll);

        /// <summary>
        /// Unlike InssRetido, this adds Ret4328Inss from every service item without checking an
        /// incidence flag.
        /// </summary>
        public virtual decimal TotalInss => this.Itens.OfType<IItemDocumentoFiscalServico>().Sum(p => p.Ret4328Inss);

        public virtual void SetarSerie(string serie)
        {
            // Requires at least one character; the error names the field and the model
            // description.
            serie.Validate(e => e.Length >= 1 && e.Length <= int.MaxValue, ErrorDescriptions.ForValidationLength("Serie", this.DescricaoModelo));

            this.Serie = serie;
        }

        public override IEnumerable<SituacaoMovimentacao> SituacoesDisponiveis
        {
            get
            {
                var resultado = new List<SituacaoMovimentacao>();

                // A converted document offers no transitions at all, whatever its situation.
                if (this.Convertida)
                {
                    return resultado;
                }

                // Aguardando can only move to Concluido, and Concluido only to Cancelado; any
                // other situation yields an empty list.
                if (this.Situacao.Is<Aguardando>())
                {
                    resultado.Add(new Concluido());
                }

                if (this.Situacao.Is<Concluido>())
                {
                    resultado.Add(new Cancelado());
                }

                return resultado;
            }
        }

        public override void AdicionarHistorico(Historico historico)
        {
            // The base history is recorded first, and the situation is then derived from that same
            // entry.
            base.AdicionarHistorico(historico);

            this.SetarSituacaoComHistorico(historico);
        }

        /// <summary>
        /// Cancela a movimentação.
        /// </summary>
        /// <param name="historico">Histórico de Cancelamento.</param>
        public virtual void CancelarMovimentacao(Historico historico)
        {
            // A history entry in any other situation is ignored silently rather than rejected.
            if (!historico.Situacao.Is<Cancelado>())
            {
                return;
            }

            // A second cancellation throws, because a Cancelado entry already exists in
            // Historicos.
            if (this.Historicos.Any(p => p.Situacao.Is<Cancelado>()))
            {
                throw new ValidationException($"{this.DescricaoModelo} {this.Codigo} não pode ser cancelado.");
            }

            // Fields specific to HistoricoCancelado are passed only when the entry is that type.
            // The date is DataSubstituicao unless it equals DateTime.MinValue, in which case
            // historico.Data is used.
            this.AdicionarHistorico(
                historico.Situacao,
                historico.UsuarioEvento,
                historico.MotivoCancelamento,
                null,
                historico.To<HistoricoCancelado>()?.Substituicao,
                0,
                0,
                historico.To<HistoricoCancelado>()?.IdNotaFiscalTicketOrigem,
                false,
                null,
                historico.To<HistoricoCancelado>() != null && !historico.To<HistoricoCancelado>().DataSubstituicao.Equals(DateTime.MinValue) ? historico.To<HistoricoCancelado>().DataSubstituicao : historico.Data,
                false,
                historico.To<HistoricoCancelado>()?.IdMotivoCancelamento);

            // Here the cancellation history has already been recorded before the method returns.
            if (this.To<NotaFiscalConsumidorEletronica>()?.PossuiDocumentoOrigem == true)
            {
                return;
            }

            this.Pagamentos().CancelarParcelas(historico.UsuarioEvento);

            // The same stock routine used on completion runs during cancellation as well.
            this.EfetivarEstoqueItens();

            DomainEvent.Raise(new CancelouDocumentoFiscalEvent(this));
        }

        public override void Efetivar(string nomeUsuario)
        {
            base.Efetivar(nomeUsuario);

            // OnEfetivar runs after the base effectuation, so overrides see its effects.
            this.OnEfetivar(nomeUsuario);
        }

        /// <summary>
        /// Efetiva a movimentação
        /// </summary>
        public virtual void ConcluirEfetivacao(string nomeUsuario)
        {
            // An NFC-e that already has a Concluido history is not effectuated again, which
            // prevents paying and moving stock twice.
            if (this is NotaFiscalConsumidorEletronica && this.Historicos.Any(p => p.Situacao.Is<Concluido>()))
            {
                return;
            }

            if (this.IsExactlyObject<NotaFiscalManualPafEcf>())
            {
                return;
            }

            if (this.To<NotaFiscalConsumidorEletronica>()?.PossuiDocumentoOrigem == true)
            {
                return;
            }

            // Payments are settled before stock, and the event is raised last.
            this.EfetivarPagamentoRecebimento(nomeUsuario);

            this.EfetivarEstoqueItens();

            DomainEvent.Raise(new EfetivouDocumentoFiscalEvent(this));
        }

        /// <summary>
        /// Efetiva o pagamento da movimentação
        /// </summary>
        public virtual void EfetivarPagamentoRecebimento(string nomeUsuario)
        {
            // Only an NFC-e with a transmitted history accepted by IsHistoricoEmitido counts as
            // emitted. Every other document type passes false.
            var emitido = this is NotaFiscalConsumidorEletronica && this.Historicos.OfType<HistoricoTransmitido>().Any(this.IsHistoricoEmitido);

            this.Pagamentos().EfetivarParcelas(nomeUsuario, this.NumeroDocumento.ToString(), emitido);

            this.Pagamentos().QuitarParcelasAVista(nomeUsuario, emitido);
        }

        /// <summary>
        /// Atualiza o saldo do estoque do produto
        /// </summary>
        protected virtual void EfetivarEstoqueItens()
        {
            // Only product items touch stock; service items are skipped.
            foreach (var item in this.Itens.OfType<IItemDocumentoFiscalProduto>())
            {
                item.EfetivarEstoque();
            }
        }

        private void DescricaoSegmentoConsumidorFinal()
        {
            // A null Destinatario gives null, which is not true, so the method returns. Electronic
            // documents are also excluded before SetarConsumidorFinal is called.
            if (this.Destinatario?.GetIndicadorOperacaoConsumidorFinal().Is<ConsumidorFinal>() != true)
            {
                return;
            }

            if (this is DocumentoFiscalEletronico)
            {
                return;
            }

            this.SetarConsumidorFinal();
        }
    }
}
