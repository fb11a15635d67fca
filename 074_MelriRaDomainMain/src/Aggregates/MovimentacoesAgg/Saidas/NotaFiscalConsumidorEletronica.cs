/*
 * Models a consumer electronic fiscal invoice sale and carries it through issuance, effectivation,
 * conclusion and cancellation. Most branches read the Historicos list. An offline Contingencia
 * entry, or a Transmitido entry whose observation contains "Off-line", moves effectivation,
 * conclusion and cancellation onto paths that write XML files through GeradorArquivos and adjust
 * history timestamps. Effectivation settles payments and hands stock to a background thread.
 * Cancellation cancels payment installments, moves stock and raises CancelouDocumentoFiscalEvent.
 * Payment items, change and agreement data reach the movement factory through IniciarFactory.
 */
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresLocalDestinoOperacao;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Events.MovimentacoesEv;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.ConsultaSituacaoLoteNotaFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.Eventos;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Evento;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;
using MoreLinq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{
    public class NotaFiscalConsumidorEletronica : DocumentoFiscalEletronico, IMovimentacaoSaida, Entradas.ITipoMovimento, IMovimentacaoPagamento, IMovimentacaoConvenio, IMovimentacaoPedidoMobile, IMovimentacaoComissaoSubsidiada, IMovimentacaoTicket
    {
        #region Properties
        public virtual DadosVeiculoMaquinaEquipamento DadosVeiculoMaquinaEquipamento { get; protected set; }
        /// <summary>
        /// A new OperacaoInterna is returned on every read, so the destination indicator is fixed
        /// to an internal operation whatever data is stored.
        /// </summary>
        public override IndicadorLocalDestinoOperacao IndicadorLocalDestinoOperacao => new OperacaoInterna();
        public override TipoMovimentacao Tipo => TipoMovimentacao.NotaFiscalConsumidorEletronica;
        public virtual OperacaoComEntregaDomicilio OperacaoComEntregaDomicilio { get; protected set; }
        public virtual IEnumerable<string> Tickets { get; protected set; }
        public override IEnumerable<SituacaoMovimentacao> SituacoesDisponiveis
        {
            get
            {
                List<SituacaoMovimentacao> situacoes = new List<SituacaoMovimentacao>();
                // Inutilizado is offered only while the status is Aguardando, Transmitido,
                // Rejeitado or Autorizado; any other status yields an empty list.
                if (Situacao.Is<Aguardando>() || Situacao.Is<Transmitido>() || Situacao.Is<Rejeitado>() || Situacao.Is<Autorizado>())
                {
                    situacoes.AddRange(new SituacaoMovimentacao[]
                    {
                        new Inutilizado()
                    });
                }
                return situacoes;
            }
        }
        #endregion

        #region Methods
        public virtual void AtualizarItens(IEnumerable<ProdutoServicoEmpresa> produtosServicosEmpresa)
        {
            // Notes with any contingency history keep their original emission time; all others are
            // re-dated to now, and their items are dated to match.
            if (!Historicos.Any(x => x.SituacaoMovimentacao is Contingencia))
            {
                DataHoraEmissao = DateTime.Now;
                ItemHelper.Datar(Itens, DataHoraEmissao);
            }

            // Every base item refreshes its product or service data from the supplied list,
            // whether or not the dates changed.
            foreach (ItemBase itemBase in ItensBase)
            {
                itemBase.AtualizarProdutoServico(produtosServicosEmpresa);
            }
        }

        public virtual void AtualizarPessoa(PessoaHistorico pessoa)
        {
            Pessoa = pessoa;
        }

        public virtual void AtualizarEmpresa(EmpresaHistorico empresa)
        {
            Empresa = empresa;
        }
        #endregion

        #region Pagamentos

        /// <summary>
        /// Payments are exposed straight from ItensPagamentos, so both names read the same
        /// collection.
        /// </summary>
        public virtual IEnumerable<ItemPagamento> Pagamentos => ItensPagamentos;

        #endregion

        #region Scanntech

        public virtual Int32 NumeroPdvScanntech { get; protected set; }

        #endregion

        #region SiTef / Portal Drogaria

        public virtual String OperadoraPortalDrogaria { get; protected set; }
        public virtual String NumeroAutorizacaoPortalDrogaria { get; protected set; }

        #endregion

        #region Comissão subsidiada

        public virtual bool ComissaoSubsidiada { get; protected set; }

        #endregion

        #region Convenio

        public virtual PessoaHistorico Convenio { get; protected set; }

        #endregion

        #region Informações Vendedor/Usuario

        public virtual String NomeUsuario { get; protected set; }

        #endregion

        #region Mobile

        [Index("IdPedidoMobile")]
        public virtual String IdPedidoMobile { get; protected set; }
        public virtual ObjectId ControleContingencia { get; protected set; }
        /// <summary>
        /// Null and "" both mean the sale did not come from a mobile order.
        /// </summary>
        public virtual bool IsVendaMobile => !String.IsNullOrEmpty(IdPedidoMobile);

        #endregion

        #region Item financeiro

        public virtual bool MovimentacaoItemFinanceiro { get; protected set; }

        #endregion

        public override Movimentacao Atualizar(Movimentacao movimentacao, String nomeUsuario)
        {
            // The incoming movement is converted to this type and receives this note's access key
            // before the base update runs; an empty key leaves the target's key as it was.
            if (!String.IsNullOrEmpty(ChaveAcesso))
                HelperObject.To<NotaFiscalConsumidorEletronica>(movimentacao).SetarChaveAcesso(ChaveAcesso);

            return base.Atualizar(movimentacao, nomeUsuario);
        }

        protected override MovimentacaoFactory IniciarFactory(String nomeUsuario)
        {
            // Payment items, change and agreement are added on top of the base factory setup so an
            // updated movement carries them.
            return base.IniciarFactory(nomeUsuario)
                .SetarItensPagamentos(ItensPagamentos)
                .SetarTroco(Troco)
                .SetarConvenio(Convenio);
        }

        public virtual decimal ObterValorTroco()
        {
            return Troco;
        }

        #region DFe

        public override void Efetivar(string nomeUsuario)
        {
            // An offline contingency is a HistoricoContingencia with Offline set to true. For such
            // notes the base effectivation runs only once an Autorizado entry exists, and the
            // method returns in both cases without generating files or raising events.
            if (Historicos.Any(x => x.SituacaoMovimentacao is Contingencia && HelperObject.To<HistoricoContingencia>(x)?.Offline == true))
            {
                if (Historicos.Any(x => x.SituacaoMovimentacao is Autorizado))
                    base.Efetivar(NomeUsuario);

                return;
            }

            base.Efetivar(NomeUsuario);

            // File generation and the offline events apply only when some Transmitido entry notes
            // "Off-line"; otherwise only the base effectivation has run.
            if (!Historicos.Any(x => x.SituacaoMovimentacao is Transmitido && x.Observacao.Contains("Off-line")))
                return;

            // The authorized XML is taken from the first Autorizado history and parsed into an
            // NFeProc.
            HistoricoAutorizado historicoAutorizado = HelperObject.To<HistoricoAutorizado>(Historicos.FirstOrDefault(x => HelperObject.Is<Autorizado>(x.SituacaoMovimentacao)));
            NFeProc nfeProc = HelperXml.StringXmlToObject(historicoAutorizado.Xml, typeof(NFeProc)) as NFeProc;

            GeradorArquivos geradorArquivos = new GeradorArquivos(Empresa?.CpfCnpj);

            // Two file names are derived from the access key: one for the bare NFe and one for the
            // processed envelope that wraps it.
            var xmlEntrada = nfeProc.NFe.ObterNomeDoArquivo(ChaveAcesso);
            var xmlSaida = nfeProc.ObterNomeDoArquivo(ChaveAcesso);

            // The bare NFe is written first, then the full NFeProc, so both forms exist on disk.
            geradorArquivos.GerarArquivoAutorizado(xmlEntrada, nfeProc.NFe, TipoDocumento.NFCE, ChaveAcesso);

            geradorArquivos.GerarArquivoAutorizado(xmlSaida, nfeProc, TipoDocumento.NFCE, ChaveAcesso);

            // The offline-PDV event is raised before the general effectivation event.
            DomainEvent.Raise(new EfetivouNotaFiscalConsumidorEletronicaEmitidaPdvOfflineEvent(this));

            PublicarEventoDeEfetivacao();
        }

        protected override void Concluir(Historico historico)
        {
            // For a non-cancellation history on a note that is both offline contingency and
            // already authorized, the base conclusion runs and then the NFC-e-specific conclusion.
            if (!HelperObject.Is<Cancelado>(historico.SituacaoMovimentacao)
                && Historicos.Any(x => x.SituacaoMovimentacao is Contingencia && HelperObject.To<HistoricoContingencia>(x)?.Offline == true)
                && Historicos.Any(x => x.SituacaoMovimentacao is Autorizado))
            {
                base.Concluir(historico);
                ConcluirNotaFiscalConsumidorEletronica(historico);
                return;
            }

            if (HelperObject.Is<Concluido>(historico.SituacaoMovimentacao)
                && Historicos.OfType<HistoricoTransmitido>().Any(x => x.Observacao.Contains("Off-line")))
            {
                // Example: if the last history is at 10:00:00, the new Concluido entry is stamped
                // 10:00:01, so it orders after existing entries.
                DateTime dataHoraUltimoHistorico = Historicos.LastOrDefault().DataHora;
                DateTime dataHoraConcluido = dataHoraUltimoHistorico.AddSeconds(1);

                base.Concluir(historico);
                // Entries are looked up by position here: the last entry after base.Concluir is
                // the one whose time is overwritten.
                Historicos.LastOrDefault().SetarDataHora(dataHoraConcluido);
                return;
            }

            base.Concluir(historico);
        }

        public override void ConcluirEfetivacao(string nomeUsuario)
        {
            // Payments and stock are not touched while any contingency history exists, nor for an
            // object whose exact type is NotaFiscalManualPafEcf.
            if (Historicos.Any(x => x.SituacaoMovimentacao is Contingencia))
                return;

            if (MelriRa.Infrastructure.Crosscutting.Helper.HelperObject.IsExactlyObject<NotaFiscalManualPafEcf>(this))
                return;

            NotaFiscalConsumidorEletronica notaFiscalConsumidorEletronica = MelriRa.Infrastructure.Crosscutting.Helper.HelperObject.To<NotaFiscalConsumidorEletronica>(this);
            // Notes flagged MovimentacaoItemFinanceiro skip both payment settlement and stock
            // movement.
            bool movimentacaoItemFinanceiro = notaFiscalConsumidorEletronica != null && notaFiscalConsumidorEletronica.MovimentacaoItemFinanceiro;
            if (movimentacaoItemFinanceiro)
                return;

            // Payments settle synchronously. Stock runs afterwards on a background thread at
            // highest priority, so this method returns without waiting and the thread does not
            // keep the process alive.
            EfetivarPagamentoRecebimento(nomeUsuario);

            Thread threadBaixaEstoque = new Thread(EfetivarEstoqueItens);
            threadBaixaEstoque.IsBackground = true;
            threadBaixaEstoque.Priority = ThreadPriority.Highest;
            threadBaixaEstoque.Start();
        }
        public override void CancelarMovimentacao(Historico historico)
        {
            // Histories that are not Cancelado are ignored.
            if (!MelriRa.Infrastructure.Crosscutting.Helper.HelperObject.Is<Cancelado>(historico.SituacaoMovimentacao))
                return;

            // Cancellation requires some Concluido entry. The failure message combines the type
            // name with the current status description in lower case.
            AssertionConcern.AssertArgumentTrue(
                Historicos.Any(x => HelperObject.Is<Concluido>(x.SituacaoMovimentacao)),
                string.Format("{0} {1} não pode ser cancelado.", this.GetType().Name, this.Situacao.Descricao.ToLower()));

            // The cancellation history keeps the return XML, protocol number and request XML. Its
            // date is the authorization date when set; example: DataAutorizacao equal to
            // DateTime.MinValue falls back to historico.DataHora.
            AdicionarHistorico(
                historico.SituacaoMovimentacao
                , historico.NomeUsuario
                , historico.Observacao
                , null
                , (historico as HistoricoCancelado)?.Xml
                , 0
                , 0
                , (historico as HistoricoCancelado)?.NumeroProtocolo
                , false
                , null
                , HelperObject.To<HistoricoCancelado>(historico) != null && HelperObject.To<HistoricoCancelado>(historico).DataAutorizacao != DateTime.MinValue ? HelperObject.To<HistoricoCancelado>(historico).DataAutorizacao : historico.DataHora
                , false
                , (historico as HistoricoCancelado)?.XmlEnvio);

            // For item-financeiro notes the history is recorded, but installments, stock and the
            // cancellation event are skipped.
            NotaFiscalConsumidorEletronica notaFiscalConsumidorEletronica = MelriRa.Infrastructure.Crosscutting.Helper.HelperObject.To<NotaFiscalConsumidorEletronica>(this);
            bool movimentacaoItemFinanceiro = notaFiscalConsumidorEletronica != null && notaFiscalConsumidorEletronica.MovimentacaoItemFinanceiro;
            if (movimentacaoItemFinanceiro)
                return;

            ((IPagamentoRecebimento)PagamentoRecebimento)
                .CancelarParcelas(historico.NomeUsuario, null);

            // Returning stock runs on a background thread, like the stock step of
            // ConcluirEfetivacao.
            Thread threadDevolucaoEstoque = new Thread(EfetivarEstoqueItens);
            threadDevolucaoEstoque.IsBackground = true;
            threadDevolucaoEstoque.Priority = ThreadPriority.Highest;
            threadDevolucaoEstoque.Start();

            DomainEvent.Raise(new CancelouDocumentoFiscalEvent(this));
        }

        public virtual void PublicarEventoDeEfetivacao()
        {
            DomainEvent.Raise(new EfetivouDocumentoFiscalEvent(this));
        }

        #endregion

        public override void Cancelar(Movimentacao movimentacao)
        {
            // This path runs the base cancellation first. Its history carries no XML, stock moves
            // synchronously, and there is no item-financeiro check.
            base.Cancelar(movimentacao);

            Historico historico = (Historico)movimentacao.Historico;
            HistoricoCancelado historicoCancelado = HelperObject.To<HistoricoCancelado>(historico);

            AdicionarHistorico(
                historico.SituacaoMovimentacao
                , historico.NomeUsuario
                , historico.Observacao
                , null
                , null
                , 0
                , 0
                , historicoCancelado?.NumeroProtocolo
                , false
                , null
                , historicoCancelado != null && historicoCancelado.DataAutorizacao != DateTime.MinValue ? historicoCancelado.DataAutorizacao : historico.DataHora
                , false
                , null);

            // For notes transmitted off-line, the new history's time is replaced with the incoming
            // history's DataHora rather than the time chosen by AdicionarHistorico.
            if (HelperObject.Is<Cancelado>(historico.SituacaoMovimentacao)
                && Historicos.OfType<HistoricoTransmitido>().Any(x => x.Observacao.Contains("Off-line")))
            {
                Historicos.LastOrDefault().SetarDataHora(historico.DataHora);
            }

            ((IPagamentoRecebimento)PagamentoRecebimento)
                .CancelarParcelas(historico.NomeUsuario, null);

            EfetivarEstoqueItens();

            // For off-line transmitted notes the stored XML is moved. When the cancellation
            // request XML is present, the request event and the returned event are joined into a
            // ProcEventoNFe. That file is written under a name built from the event type, the NFe
            // key and the event sequence number.
            if (Historicos.Any(x => x.SituacaoMovimentacao is Transmitido && x.Observacao.Contains("Off-line")))
            {
                GeradorArquivos geradorArquivos = new GeradorArquivos(Empresa?.CpfCnpj);
                geradorArquivos.MoverXml(movimentacao.ObterChaveAcesso(), TipoDocumento.NFCE);

                HistoricoCancelado historicoCanceladoEnvio = HelperObject.To<HistoricoCancelado>(historico);
                EnvEvento envEvento = historicoCanceladoEnvio?.XmlEnvio != null
                    ? HelperXml.StringXmlToObject<EnvEvento>(historicoCanceladoEnvio.XmlEnvio)
                    : null;

                if (HelperObject.IsNotNull(envEvento))
                {
                    HistoricoCancelado historicoCanceladoRetorno = HelperObject.To<HistoricoCancelado>(historico);
                    RetEnvEvento retEnvEvento = historicoCanceladoRetorno?.Xml != null
                        ? HelperXml.StringXmlToObject<RetEnvEvento>(historicoCanceladoRetorno.Xml)
                        : null;

                    ProcEventoNFe eventoNFe = new ProcEventoNFe { evento = envEvento.evento, retEvento = retEnvEvento.retEvento };
                    string nomeDoArquivo = retEnvEvento.ObterNomeDoArquivo(
                        HelperString.ToInt(retEnvEvento.retEvento.infEvento.tpEvento),
                        retEnvEvento.retEvento.infEvento.chNFe,
                        retEnvEvento.retEvento.infEvento.nSeqEvento);
                    geradorArquivos.GerarArquivoCancelado(nomeDoArquivo, eventoNFe, TipoDocumento.NFCE);
                }
            }

            // The cancellation event is raised at the end of every path through this method, after
            // files are handled.
            DomainEvent.Raise(new CancelouDocumentoFiscalEvent(this));
        }

        #region Tributações Futuras

        /// <summary>
        /// Presumed IBS and CBS credits are fixed at zero for this document type.
        /// </summary>
        public override decimal TotalCreditoPresumidoIbs => 0;

        public override decimal TotalCreditoPresumidoCbs => 0;

        #endregion
    }
}
