/*
 * Manages the fiscal document panel's lifecycle: a background loop that sends queued items to the
 * emitter, restoring a stored pre-document, cancelling items, per-item discounts and surcharges,
 * opening a document, and the guard predicates that enable the panel's commands. These methods
 * share Estado, PreDocumentoFiscal, _emissorService, the _itens queue and the _cancelando and
 * _recarregandoPreDocumentoFiscal flags. Queued items are only sent while Estado is
 * DocumentoFiscalAberto, which ExecutarAbertura and RecarregarPreDocumentoFiscal set once setup
 * succeeds. Each change is sent to the emitter first, then applied to the local list, then
 * persisted with PreDocumentoFiscal.Salvar.
 */
using DevExpress.Mvvm.Native;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Application.Main.Dto.CadastrosGerais;
using MelriRa.Application.Main.Dto.Fiscal;
using MelriRa.Application.Main.Dto.PontoVenda;
using MelriRa.Application.Main.Dto.Retaguarda;
using MelriRa.Applications.QuickEdi.Entities;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Domain.Core.Entities;
using MelriRa.Domain.Main.Entities.Cadastros;
using MelriRa.Domain.Main.Entities.Fiscal;
using MelriRa.Domain.Main.Entities.Pagamento.CondicionalDias;
using MelriRa.Domain.Main.Entities.Restaurante;
using MelriRa.Domain.Main.Entities.Retaguarda;
using MelriRa.Domain.Main.Entities.Sistema;
using MelriRa.Domain.Main.Specification;
using MelriRa.Domain.Main.ValueObjects;
using MelriRa.Infrastructure.Coast;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;
using MelriRa.Infrastructure.Crosscutting.DFe.Entities.Nfce.Retornos;
using MelriRa.Infrastructure.Crosscutting.DFe.Util.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Farmacia.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ModuleServices.PontoDeVenda;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Report.Base;
using MelriRa.Infrastructure.Crosscutting.Report.PontoDeVendaDesktop;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.Tef.Entities;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Commands;
using Otus.Modulo.PontoDeVendas.Conveniados;
using Otus.Modulo.PontoDeVendas.Converters;
using Otus.Modulo.PontoDeVendas.Dto;
using Otus.Modulo.PontoDeVendas.Event;
using Otus.Modulo.PontoDeVendas.Events;
using Otus.Modulo.PontoDeVendas.Exceptions;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.PlanoBeneficios;
using Otus.Modulo.PontoDeVendas.PlanoBeneficios.Interfaces;
using Otus.Modulo.PontoDeVendas.Properties;
using Otus.Modulo.PontoDeVendas.Repository;
using Otus.Modulo.PontoDeVendas.Repository.Interface;
using Otus.Modulo.PontoDeVendas.Services;
using Prism.Commands;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Threading;
using MelriRa.Application.Main.Dto.VendaSimplificada;
using MelriRa.Application.Main.Dto.Veiculo;
using MelriRa.Infrastructure.Crosscutting.Criptografia;
using MelriRa.Infrastructure.Crosscutting.DFe.Entities.Nfe;
using MelriRa.Infrastructure.Crosscutting.DFe.Entities.Nfe.PreenchimentoNfe;
using MelriRa.Infrastructure.Crosscutting.Report.ContasAReceberRapido;
using MelriRa.Infrastructure.Crosscutting.Report.TelaPrincipal;
using MelriRa.Infrastructure.Crosscutting.Report.Veiculo;
using Otus.Modulo.PontoDeVendas.Carnes;
using Otus.Modulo.PontoDeVendas.ClienteApp;
using Otus.Modulo.PontoDeVendas.Enum;
using Otus.Modulo.PontoDeVendas.Extensions;
using Otus.Modulo.PontoDeVendas.PdvAcoesExternas;
using Otus.Modulo.PontoDeVendas.PdvAcoesExternas.Nfse;
using Otus.Modulo.PontoDeVendas.PdvAcoesExternas.Scanntech;
using Otus.Modulo.PontoDeVendas.PDVApp;
using Otus.Modulo.PontoDeVendas.PedidoDelivery;
using Otus.Modulo.PontoDeVendas.Tef;
using Otus.Modulo.PontoDeVendas.ViewModels.FormasPagamentos;
using Otus.Modulo.PontoDeVendas.ViewModels.Mensagens;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis.Posto;
using Otus.Modulo.PontoDeVendas.ViewModels.ParametrosRetorno;
using Otus.Modulo.PontoDeVendas.ViewModels.Reports;
using Otus.Modulo.PontoDeVendas.ViewModels.Structs;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public partial class PainelDocumentoFiscal : PainelInformacao<PainelDocumentoFiscal, ItemDocumentoFiscal, InformacaoDocumentoFiscal>,
        IPainelDocumentoFiscal, IAtalhos, IMenuRibbon
    {
        /// <summary>
        /// Consumer loop for the _itens queue, run on a BackgroundWorker. It polls every 20 ms and
        /// dequeues only while the document is open, so items queued while closed or loading wait
        /// until opening. A failure on one item is shown to the user and the loop continues with
        /// the next item; the failed item is not put back in the queue.
        /// </summary>
        private void BwItensOnDoWork(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            while (true)
            {
                // The sleep keeps the polling loop from busy-spinning the CPU while the queue is
                // empty.
                Thread.Sleep(20);
                // The loop's only exit: it ends when the dispatcher of the thread running this
                // loop reports that shutdown has started or finished.
                if (Dispatcher.CurrentDispatcher.HasShutdownStarted
                    || Dispatcher.CurrentDispatcher.HasShutdownFinished)
                    break;

                // Items stay in the queue while the document is loading, closed, blocked or in
                // error.
                if (Estado.IsNot<DocumentoFiscalAberto>())
                    continue;

                ItemDocumentoFiscal itemDocumentoFiscal;

                // TryDequeue leaves the variable null when the queue is empty, which the next
                // check handles.
                _itens.TryDequeue(out itemDocumentoFiscal);

                if (itemDocumentoFiscal is null)
                    continue;

                try
                {
                    ExecutarVenda(itemDocumentoFiscal);
                }
                catch (Exception ex)
                {
                    // The error display goes through ThreadPrincipal.Executar, since this code
                    // runs on the worker thread.
                    ThreadPrincipal.Executar(() =>
                    {
                        HelperException.ShowLastException(ex);
                    });
                }
            }
        }

        /// <summary>
        /// Returns a snapshot of the items still waiting in the queue; it does not remove them, so
        /// they will still be sold later.
        /// </summary>
        public IEnumerable<ItemDocumentoFiscal> ObterItensPendentes() =>
            _itens.ToList();

        /// <summary>
        /// Sends one item to the emitter and then records it locally. Because Vender comes first,
        /// an emitter failure stops everything after it: the item is neither shown in the list nor
        /// saved. The special condition, PBM discount and desonerated ICMS are computed after the
        /// emitter accepts the item. Exceptions propagate to BwItensOnDoWork, which shows them.
        /// </summary>
        private void ExecutarVenda(ItemDocumentoFiscal itemDocumentoFiscal)
        {
            // Refuses to sell while an ECF cancellation is running; the exception is shown by the
            // worker loop.
            if (_cancelando && _emissorService.Is<IEcfService>())
                throw new Exception("ECF executando comando. Tente novamente!");

            if (itemDocumentoFiscal.IsNull())
                return;

            // An item without a number gets the next position, computed before it is added: with
            // three entries in Lista.Itens it becomes item 4.
            if (itemDocumentoFiscal.NumeroItem == 0)
                itemDocumentoFiscal.ComNumeroItem(Lista.Itens.Count + 1);

            _emissorService.Vender(itemDocumentoFiscal);

            itemDocumentoFiscal.VerificarCondicaoEspecial(Lista.Itens, _emissorService);

            itemDocumentoFiscal.VerificarDescontoPbm(_emissorService);

            itemDocumentoFiscal.CalcularValorIcmsDesonerado(PreDocumentoFiscal);

            // The item joins the visible list only after every emitter-side step has succeeded.
            AdicionarItemDocumentoFiscal(itemDocumentoFiscal);

            PreDocumentoFiscal.Salvar();
        }

        /// <summary>
        /// Restores a document interrupted earlier, such as by closing the application, from the
        /// single stored pre-document and reconciles it with the emitter. The flag prevents
        /// re-entry, and every return path resets it. The outcome is one of these: discard the
        /// stored data, cancel a document left in payment, delete a document cancelled without
        /// items, cancel locally one the emitter already closed, or restore it into the panel and
        /// open it.
        /// </summary>
        public void RecarregarPreDocumentoFiscal()
        {
            if (Estado is DocumentoFiscalBloqueado || _recarregandoPreDocumentoFiscal)
                return;

            Estado = DocumentoFiscalCarregando.Criar();

            _recarregandoPreDocumentoFiscal = true;

            // TrueSpecification matches any record, so this takes whatever pre-document is stored.
            var preDocumentoFiscal =
                _preDocumentoFiscalRepositoryRead.FindOne(new TrueSpecification<PreDocumentoFiscal>());

            // The stored data is unusable when it is missing, when its operation-order counter
            // differs from the emitter's, or when it belongs to a company other than the logged-in
            // one.
            if (preDocumentoFiscal == null ||
                !preDocumentoFiscal.CompararContadorOrdemOperacao(_emissorService.
                    RetornarContadorOrdemOperacao()) ||
                preDocumentoFiscal.Empresa.CpfCnpj != DadosSistema.EmpresaLogada.CpfCnpj)
            {
                // In NFC-e contingency the stored data is left untouched, and this method does not
                // change Estado from Carregando.
                if (_emissorService.Is<INfceService>() &&
                    _emissorService.To<INfceService>().ObterTipoEmissao() == TipoEmissao.ContingenciaNfce)
                {
                    _recarregandoPreDocumentoFiscal = false;
                    return;
                }
                // Cancels anything open at the emitter and deletes the stored data, so that
                // neither side keeps a document the other does not know about.
                _emissorService.CancelarSeDocumentoAberto();
                _preDocumentoFiscalRepositoryWrite.DeleteAll();

                // For ECF emitters, Estado is left as DocumentoFiscalCarregando by this method.
                if (!_emissorService.Is<IEcfService>())
                    Estado = DocumentoFiscalFechado.Criar();

                _recarregandoPreDocumentoFiscal = false;

                return;
            }

            // A document interrupted during payment, or a pending Z reduction, is adopted as the
            // current pre-document and then cancelled. Repositories and the emitter are attached
            // first because ExecutarCancelamento works through PreDocumentoFiscal.
            if (preDocumentoFiscal.EmPagamento ||
                _emissorService.VerificarReducaoZPendente())
            {
                PreDocumentoFiscal = preDocumentoFiscal;

                PreDocumentoFiscal.SetarRepositorios(_preDocumentoFiscalRepositoryWrite, _movimentacaoRepositoryWrite, _operacaoFiscalRepositoryRead, _promocaoScanntechRepositoryRead);
                PreDocumentoFiscal.SetarEmissorService(_emissorService);

                ExecutarCancelamento();
                _recarregandoPreDocumentoFiscal = false;

                return;
            }

            // A document already cancelled with no items only needs its stored data removed and
            // the emitter state checked.
            if (preDocumentoFiscal.CanceladoSemItens)
            {
                _preDocumentoFiscalRepositoryWrite.DeleteAll();
                _emissorService.VerificarEstado();
                _recarregandoPreDocumentoFiscal = false;

                return;
            }

            // When the emitter reports this document as already closed, it is cancelled locally
            // with the emitter's type. It is not assigned to PreDocumentoFiscal, so the panel is
            // not populated.
            if (!preDocumentoFiscal.EmPagamento &&
                _emissorService.VerificarDocumentoFiscalFechado(preDocumentoFiscal) &&
                preDocumentoFiscal.CompararContadorOrdemOperacao(
                    _emissorService.RetornarContadorOrdemOperacao()))
            {
                preDocumentoFiscal.SetarRepositorios(_preDocumentoFiscalRepositoryWrite, _movimentacaoRepositoryWrite, _operacaoFiscalRepositoryRead, _promocaoScanntechRepositoryRead);
                preDocumentoFiscal.SetarEmissorService(_emissorService);

                preDocumentoFiscal.Cancelar(_emissorService.Tipo);

                _recarregandoPreDocumentoFiscal = false;

                return;
            }

            // Restore path: the stored header data (consumer, seller, price table, vehicle data,
            // cashback, observation) is pushed back into the panels before the items.
            PreDocumentoFiscal = preDocumentoFiscal;

            PreDocumentoFiscal.SetarRepositorios(_preDocumentoFiscalRepositoryWrite, _movimentacaoRepositoryWrite, _operacaoFiscalRepositoryRead, _promocaoScanntechRepositoryRead);
            PreDocumentoFiscal.SetarEmissorService(_emissorService);

            IndicarConsumidor(PreDocumentoFiscal.Consumidor);
            IndicarVendedor(PreDocumentoFiscal.Vendedor);
            IndicarTabelaPreco(PreDocumentoFiscal.TabelaPreco);
            Seletor.Get<PainelBuscaTabelaPreco>().Reload(PreDocumentoFiscal.TabelaPreco);
            IndicarDadosVeiculoMaquinaEquipamento(PreDocumentoFiscal.DadosVeiculoMaquinaEquipamento!);
            DescontouCashback(PreDocumentoFiscal.UtilizouCashback, PreDocumentoFiscal.ValorCashbackUtilizado);
            Seletor.Get<PainelObservacao>().Reload(PreDocumentoFiscal.Observacao);

            // The list is cleared and rebuilt from the stored items, so it never mixes old entries
            // with restored ones. The rebuilt list is then handed back to the pre-document.
            Lista.Limpar();
            foreach (var item in PreDocumentoFiscal.Itens)
                AdicionarItemDocumentoFiscal(item);

            PreDocumentoFiscal.AdicionarItens(Lista.Itens);

            // Only an emitter that converts to ICFeService receives the stored CF-e data; the
            // null-conditional call skips the others.
            _emissorService.To<ICFeService>()?.SetarCFeDto(preDocumentoFiscal.CFeDto);

            // Opening only at the end means the item worker cannot send queued items against a
            // half-restored document.
            Estado = DocumentoFiscalAberto.Criar();

            _recarregandoPreDocumentoFiscal = false;
        }

        /// <summary>
        /// Shared by several command guards: anything except emitter error, loading or blocked
        /// counts as valid.
        /// </summary>
        private bool EstadoDocumentoFiscalValido() => !Estado.Is<DocumentoFiscalEmissorEmErro>() && !Estado.Is<DocumentoFiscalCarregando>() && !Estado.Is<DocumentoFiscalBloqueado>();

        /// <summary>
        /// Cancels the selected item, or every active item with the same code when that item's
        /// special condition is in force. Steps: guard, turn check, confirmation, permission, then
        /// the cancellation. Each item is cancelled at the emitter before being marked cancelled
        /// locally and announced through CancelouItemEvent. Any failure is shown in a dialog, and
        /// cancellations already done at the emitter stay done.
        /// </summary>
        private void CancelarItem()
        {
            if (!PodeCancelarItem())
                return;

            // Cancelling requires an open turn, unless the point of sale is offline.
            if (DadosSistema.TurnoAberto == false && !PdvEstadoOffline)
            {
                DialogoFactory.MostrarDialogoConfirma(
                    "É necessário realizar a abertura do turno antes de cancelar item do documento fiscal");
                return;
            }

            // The validity window runs from midnight of the start date to the end of the final
            // date. A condition starting at 14:00 therefore already applies at 08:00 the same day.
            var mensagem = Lista.ItemSelecionado.TemCondicaoEspecial && DateTime.Now >= Lista.ItemSelecionado.CondicaoEspecial.DataVigenciaInicial.Date &&
                           DateTime.Now <= Lista.ItemSelecionado.CondicaoEspecial.DataVigenciaFinal.ToFinalDia()
                               ? "Todos os itens já lançados com o mesmo Produto/Serviço serão cancelados por possuírem condição especial no cadastro. Confirmar?"
                               : "Cancelar item?";


            // Any answer other than Yes aborts before permission is requested.
            if (DialogoFactory.MostrarDialogoSimNao(mensagem) != MessageBoxResult.Yes)
                return;

            // A null authorization means permission was not granted, and nothing has changed yet.
            var autorizacaoDto = SessaoService.VerificarPermissao<PontoDeVenda, PermitirCancelarItemDocumentoFiscal>();
            if (autorizacaoDto == null)
                return;

            // The authorization is recorded on the pre-document even if the cancellation below
            // fails.
            PreDocumentoFiscal?.AdicionarAutorizacao(autorizacaoDto);

            try
            {
                if (Lista.ItemSelecionado.TemCondicaoEspecial && DateTime.Now >= Lista.ItemSelecionado.CondicaoEspecial.DataVigenciaInicial.Date &&
                    DateTime.Now <= Lista.ItemSelecionado.CondicaoEspecial.DataVigenciaFinal.ToFinalDia())
                {
                    // Matches by Codigo among active items, so already-cancelled entries are not
                    // sent to the emitter again.
                    var itens = Lista.Itens
                        .Where(x => x.Ativo && x.Codigo == Lista.ItemSelecionado.Codigo);

                    foreach (var item in itens)
                    {
                        _emissorService.CancelarItem(item.NumeroItem);
                        item.Cancelar(autorizacaoDto);
                        _eventPublisher.Publish(new CancelouItemEvent(item, _emissorService));
                    }

                }
                else
                {
                    _emissorService.CancelarItem(Lista.ItemSelecionado.NumeroItem);
                    Lista.ItemSelecionado.Cancelar(autorizacaoDto);
                    _eventPublisher.Publish(new CancelouItemEvent(Lista.ItemSelecionado, _emissorService));
                }
                // The references are taken from the selected item after cancellation: its own
                // table/account reference plus its grouped references.
                var referenciasItensMesaConta = ObterReferenciasItensMesaConta(Lista.ItemSelecionado);
                // In restaurant or hotel mode, outside pre-sale, the user chooses whether the item
                // returns to the table/account. Yes reopens those entries; No marks them cancelled
                // without returning them, recording the user name.
                if (DadosSistema.IsRestauranteOuHotel &&
                    referenciasItensMesaConta.Any() && _emissorService.Tipo != TipoMovimentacao.PreVenda &&
                    Lista.ItemSelecionado.IsNotNull())
                {
                    var resultReabrir = DialogoFactory.MostrarDialogoSimNao($"Retornar o item integralmente para a {DadosSistema.TipoRestaurante}");
                    if (resultReabrir == MessageBoxResult.Yes)
                    {
                        _service.Canal<IRestauranteModuleService, Task>(x => x.ReabrirItensMesasContas(referenciasItensMesaConta));
                    }
                    else
                    {
                        _service.Canal<IRestauranteModuleService, Task>(x => x.SetarCanceladoDocumentoFiscalAntesFinalizacaoSemRetornoItensMesaConta(referenciasItensMesaConta, DadosSistema.NomeUsuario));
                    }
                }
                
                // Persists only after the emitter and the local list agree on the cancellation.
                PreDocumentoFiscal.Salvar();

                Lista.PosicionarNoUltimo();

                Informacao.Limpar();
                Informacao.ControlarFoco();
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(
                    $"Falha ao cancelar item{Environment.NewLine}{ex.Message}");
            }
        }

        /// <summary>
        /// Collects the table/account references of an item: its single reference plus its list,
        /// dropping default or empty ObjectIds and duplicates. A null item gives an empty list.
        /// Example: reference "a" plus list ["a", empty] gives ["a"].
        /// </summary>
        private static List<string> ObterReferenciasItensMesaConta(ItemDocumentoFiscal? item)
        {
            if (item.IsNull())
                return new List<string>();

            var referencias = new List<string> { item.ItemMesaContaReferencia };
            referencias.AddRange(item.ItensMesaContaReferencia.ToListEmptyWhenNull());
            return referencias
                .Where(x => !x.IsObjectIdDefaultOrEmpty())
                .Distinct()
                .ToListEmptyWhenNull();
        }

        /// <summary>
        /// Guard that also has side effects: numeric text in the input selects the item with that
        /// number, and when no active item ends up selected, the list jumps to the last item and
        /// the input is cleared. Text containing letters, or an open search, blocks cancellation.
        /// </summary>
        public bool PodeCancelarItem()
        {
            if (Informacao.Texto.RetornarSomenteLetras()?.Length > 0 || Informacao.BuscaAberta)
                return false;

            // At a fuel station outside pre-sale, cancellation is blocked when
            // VerificarSemComunicacaoPostoService returns false.
            if (DadosSistema.IsPostoCombustivel && _emissorService.Tipo != TipoMovimentacao.PreVenda &&
                !SeletorEsquerdo.Get<PainelEsquerdoPosto>().VerificarSemComunicacaoPostoService())
                return false;

            if (!string.IsNullOrEmpty(Informacao.Texto))
                PosicionarNoItemInformado();

            if (Lista.PossuiItemSelecionado && Lista.ItemSelecionado.Ativo)
                return true;

            Lista.PosicionarNoUltimo();
            Informacao.Limpar();
            return false;
        }

        private void PosicionarNoItemInformado()
        {
            // Unparsable text leaves numeroItem at 0, which matches no numbered item, since
            // ExecutarVenda numbers from 1.
            int.TryParse(Informacao.Texto, out var numeroItem);
            Lista.Posicionar(x => x.NumeroItem == numeroItem);
        }

        /// <summary>
        /// Applies a surcharge to the selected item after permission is granted. The item computes
        /// the value and the emitter applies it, then the pre-document is saved. Errors go to the
        /// message panel. The list is repositioned and the input cleared whether or not the
        /// surcharge succeeded.
        /// </summary>
        private void AplicarAcrescimo()
        {
            var autorizacaoDto = SessaoService.VerificarPermissao<PontoDeVenda, PermitirDescontoAcrescimo>();
            if (autorizacaoDto == null)
                return;

            try
            {
                PreDocumentoFiscal?.AdicionarAutorizacao(autorizacaoDto);

                var valorAcrescimo = Lista.ItemSelecionado?.AplicarAcrescimo(ObterValorDescontoAcrescimo(), autorizacaoDto, _emissorService);

                // The emitter is called only when there is a selected item that produced a value.
                if (valorAcrescimo is not null)
                    _emissorService.AplicarAcrescimo(valorAcrescimo, valorAcrescimo.Acrescimo);

                valorAcrescimo.CalcularValorIcmsDesonerado(PreDocumentoFiscal);

                PreDocumentoFiscal?.Salvar();
            }
            catch (Exception ex)
            {
                PainelMensagem.AlterarMensagem(ex.Message);
            }

            Lista.PosicionarNoUltimo();
            Informacao.Limpar();
        }

        /// <summary>
        /// Reads the input either as an amount or, in percent mode, as a percentage of the item's
        /// gross total. Either way the result is truncated to two decimals. Example: gross 19.99 at
        /// 15% gives 2.9985, rounded to 3.00; an amount of 1.239 becomes 1.23.
        /// </summary>
        private decimal ObterValorDescontoAcrescimo()
        {
            var valor = Informacao.TextoToDecimal;

            if (Informacao.DescontoAcrescimoPercentual)
                valor = Decimal.Round(Lista.ItemSelecionado.TotalBruto * Informacao.TextoToDecimal / 100, 2);

            return valor.TruncarDuasCasasDecimais();
        }

        /// <summary>
        /// Enabled without an open search when the input parses as a decimal or percent mode is on.
        /// </summary>
        private bool PodeAplicarDescontoAcrescimo() =>
            !Informacao.BuscaAberta && (Informacao.TextoIsDecimal || Informacao.DescontoAcrescimoPercentual);

        /// <summary>
        /// Same flow as AplicarAcrescimo, with the item computing a discount instead and the
        /// emitter applying it as a discount.
        /// </summary>
        private void AplicarDesconto()
        {
            var autorizacaoDto = SessaoService.VerificarPermissao<PontoDeVenda, PermitirDescontoAcrescimo>();
            if (autorizacaoDto == null)
                return;

            try
            {
                PreDocumentoFiscal?.AdicionarAutorizacao(autorizacaoDto);
                
                var valorDesconto = Lista.ItemSelecionado?.AplicarDesconto(ObterValorDescontoAcrescimo(), autorizacaoDto, _emissorService);

                if (valorDesconto is not null)
                    _emissorService.AplicarDesconto(valorDesconto, valorDesconto.Desconto);

                valorDesconto.CalcularValorIcmsDesonerado(PreDocumentoFiscal);

                PreDocumentoFiscal?.Salvar();
            }
            catch (Exception ex)
            {
                PainelMensagem.AlterarMensagem(ex.Message);
            }

            Lista.PosicionarNoUltimo();
            Informacao.Limpar();
        }

        private void AbrirBuscaConsumidor() => Seletor.Selecionar<PainelBuscaConsumidor, PainelDocumentoFiscal>();

        private bool PodeAbrirBuscaConsumidor() => EstadoDocumentoFiscalValido();

        private void AbrirIndicaConsumidor() => Seletor.Selecionar<PainelIndicaConsumidor, PainelDocumentoFiscal>();

        private bool PodeAbrirIndicaConsumidor() => EstadoDocumentoFiscalValido();

        /// <summary>
        /// Picks the search panel for the emitter's kind. The checks run in this order and the
        /// first match wins; an emitter matching none of them opens nothing.
        /// </summary>
        private void AbrirPainelBuscaDocumentoFiscal()
        {
            if (_emissorService is INfceService)
            {
                Seletor.Selecionar<PainelBuscaNotaFiscalConsumidorEletronica>();
                return;
            }

            if (_emissorService is ICFeService)
            {
                Seletor.Selecionar<PainelBuscaCupomFiscalEletronico>();
                return;
            }

            if (_emissorService is IRegistroVendaService)
            {
                Seletor.Selecionar<PainelBuscaRegistroVenda>();
                return;
            }

            if (_emissorService is IEcfService)
            {
                Seletor.Selecionar<PainelBuscaCupomFiscal>();
                return;
            }
        }

        private void AbrirPainelBuscaNotaFiscalEletronica() => 
            Seletor.Selecionar<PainelBuscaNotaFiscalEletronica>();

        /// <summary>
        /// For MEI systems, non-pre-sale emitters or an invalid state, it is allowed while closed
        /// or open. The invalid states are neither of those, so they yield false. A pre-sale
        /// emitter in a valid state allows it only while closed.
        /// </summary>
        private bool PodeAbrirPainelBuscaDocumentoAuxiliarVenda()
        {
            if (DadosSistema.IsSistemaZenriZoMEI ||
                !EstadoDocumentoFiscalValido() ||
                _emissorService.Tipo != TipoMovimentacao.PreVenda)
                return Estado is DocumentoFiscalFechado or DocumentoFiscalAberto;

            return Estado.Is<DocumentoFiscalFechado>();
        }

        /// <summary>
        /// Same rule as PodeAbrirPainelBuscaDocumentoAuxiliarVenda.
        /// </summary>
        private bool PodeAbrirPainelBuscaPreVenda()
        {
            if (DadosSistema.IsSistemaZenriZoMEI ||
                !EstadoDocumentoFiscalValido() ||
                _emissorService.Tipo != TipoMovimentacao.PreVenda)
                return Estado is DocumentoFiscalFechado or DocumentoFiscalAberto;

            return Estado.Is<DocumentoFiscalFechado>();
        }
        private bool PodeAbrirModuloRequisicoesExternas() =>
            !DadosSistema.IsSistemaZenriZoMEI &&
            Estado.Is<DocumentoFiscalFechado>() &&
            EstadoDocumentoFiscalValido();

        /// <summary>
        /// Requires a managerial or administrator role, or additional module 24, and in both cases
        /// a valid state.
        /// </summary>
        private bool PodeAbrirPainelBuscaTabelaPreco()
            => (DadosSistema.PodeExecutarFuncao(typeof(Gerencial),
                    typeof(Administrador), typeof(AdministradorIndustria)) ||
                DadosSistema.ContemModuloAdicional(24)) && EstadoDocumentoFiscalValido();

        /// <summary>
        /// The price-table authorization is recorded on the pre-document before the panel opens.
        /// </summary>
        public void AbrirTabelasPreco()
        {
            var autorizacaoDto = SessaoService.VerificarPermissao<PontoDeVenda, PermitirAlterarTabelaPreco>();
            if (autorizacaoDto == null)
                return;

            PreDocumentoFiscal?.AdicionarAutorizacao(autorizacaoDto);

            Seletor.Selecionar<PainelBuscaTabelaPreco>();
        }
        /// <summary>
        /// Pausing or resuming sales is restricted to managerial and administrator roles, with the
        /// document closed and outside fuel stations.
        /// </summary>
        private bool PodeAbrirPainelBuscaVendaPausada()
        {
            return DadosSistema.PodeExecutarFuncao(typeof(Gerencial),
                       typeof(Administrador), typeof(AdministradorIndustria))
                   && Estado is DocumentoFiscalFechado
                   && !DadosSistema.IsPostoCombustivel;
        }
        /// <summary>
        /// Sets loading before asking the emitter to initialize; this method does not move Estado
        /// out of Carregando.
        /// </summary>
        private void InicializarEmissor()
        {
            Estado = DocumentoFiscalCarregando.Criar();
            _emissorService.InicializarEmissor();
        }

        /// <summary>
        /// Re-initialization is offered only while the emitter is in error.
        /// </summary>
        private bool PodeInicializarEmissor() => Estado.Is<DocumentoFiscalEmissorEmErro>();

        public bool PodeAbrir() => Estado is DocumentoFiscalFechado && EmissorCarregadoEPronto();

        public bool EmissorCarregadoEPronto() => _emissorService.Carregado && _emissorService.Pronto;

        /// <summary>
        /// Pending fuelings take priority: when they are being issued, no new document is opened.
        /// Errors appear in a dialog instead of propagating.
        /// </summary>
        private void Abrir()
        {
            try
            {
                if (VerificarProcessosAberturaPostoCombustivel())
                    return;

                ExecutarAbertura();
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message);
            }
        }

        /// <summary>
        /// Returns true when a document is already open or was opened here. It returns false when
        /// opening is not allowed or pending fuelings are being issued instead. Exceptions from
        /// ExecutarAbertura reach the caller.
        /// </summary>
        public bool AbrirDocumentoFiscalPostoCombustivel()
        {
            if(Estado is DocumentoFiscalAberto)
                return true;
            
            if (!PodeAbrir())
                return false;

            if (VerificarProcessosAberturaPostoCombustivel())
                return false;
            
            ExecutarAbertura();

            return Estado is DocumentoFiscalAberto;
        }

        /// <summary>
        /// Shows a dialog and returns false unless the turn is open or the point of sale is
        /// offline.
        /// </summary>
        public bool PodeAbrirDocumentoTurno()
        {
            if (DadosSistema.TurnoAberto == true || PdvEstadoOffline)
                return true;

            DialogoFactory.MostrarDialogoConfirma("É necessário realizar a abertura do turno antes de abrir o documento fiscal");
            return false;
        }

        /// <summary>
        /// Opens a new document. The order matters: the user is first prompted for consumer and
        /// seller according to the profile, then the emitter opens, and only then is the
        /// pre-document created from the current list and header data. A failure at the emitter
        /// therefore creates no pre-document. If the emitter says a document is already open, the
        /// panel switches to open but the method returns false. Other failures set the error state
        /// or closed, cancel anything open at the emitter, and rethrow.
        /// </summary>
        private bool ExecutarAbertura(bool solicitarVendedor = true)
        {
            if (_cancelando && _emissorService.Is<IEcfService>())
                throw new Exception("ECF executando comando. Tente novamente!");

            try
            {
                if (DadosSistema.TurnoAberto == false && !PdvEstadoOffline)
                {
                    DialogoFactory.MostrarDialogoConfirma(
                        "É necessário realizar a abertura do turno antes de abrir o documento fiscal");
                    return false;
                }

                PainelTitulo.ForcarLimparTitulo();

                PainelMensagem.AlterarMensagem("Abrindo documento fiscal...");
                // Pumps the UI so the message appears before the emitter call blocks the thread.
                DevExpress.Xpf.Core.DispatcherHelper.UpdateLayoutAndDoEvents();

                if (SessaoService.Sessao.Perfis.ItemSelecionado.Configuracao.SolicitarClienteAoAbrirDocumentoFiscal &&
                    Consumidor.IsNull())
                    AbrirBuscaConsumidor();

                // With both operands bool, & evaluates both sides and gives the same result as &&.
                // Passing solicitarVendedor as false skips the seller prompt.
                if (SessaoService.Sessao.Perfis.ItemSelecionado.Configuracao.SolicitarVendedorAoAbrirDocumentoFiscal &
                    solicitarVendedor)
                {
                    if (Vendedor.IsNull() || Vendedor.IsNenhum)
                        AbrirBuscaVendedor();
                }

                _emissorService.Abrir();

                // The new pre-document captures the current list items, consumer, seller, price
                // table and vehicle data.
                PreDocumentoFiscal = PreDocumentoFiscal.Criar(_preDocumentoFiscalRepositoryWrite, _movimentacaoRepositoryWrite, _operacaoFiscalRepositoryRead, _promocaoScanntechRepositoryRead, _emissorService, SessaoService, Lista.Itens, _empresa, 
                    Consumidor, Vendedor, TabelaPrecoLocal, DadosVeiculoMaquinaEquipamento);

                ProcessarAberturaDoDocumentoFiscal();

                // Resets the NFC-e information panel when one is registered.
                Seletor.Get<PainelInformacoesNfce>()?.Reiniciar();
                return true;
            }
            catch (DocumentoFiscalAbertoException)
            {
                ProcessarAberturaDoDocumentoFiscal();
            }
            catch (Exception)
            {
                PainelMensagem.ForcarLimparMensagem();
                if (!_emissorService.Pronto)
                    Estado = DocumentoFiscalEmissorEmErro.Criar();
                else
                    Estado = DocumentoFiscalFechado.Criar();

                _emissorService.CancelarSeDocumentoAberto();
                throw;
            }

            return false;
        }

        private void ProcessarAberturaDoDocumentoFiscal()
        {
            Estado = DocumentoFiscalAberto.Criar();
            DevExpress.Xpf.Core.DispatcherHelper.UpdateLayoutAndDoEvents();
        }

        /// <summary>
        /// Only a fuel station in pre-sale mode checks for pending fuelings. It returns true when
        /// emission of those fuelings has started, which tells callers to skip opening.
        /// </summary>
        private bool VerificarProcessosAberturaPostoCombustivel()
        {
            if (!DadosSistema.IsPostoCombustivel ||
                _emissorService.Tipo != TipoMovimentacao.PreVenda)
                return false;

            var abastecimentos = SeletorEsquerdo.Get<PainelEsquerdoPosto>().ObterAbastecimentosPendentesPrimeiroCupomFiscal().ToListEmptyWhenNull();
            if (!abastecimentos.Any())
                return false;

            EmitirDocumentoFiscalAbastecimentosPendentes(abastecimentos);

            return true;
        }

        /// <summary>
        /// Runs the emission on a BackgroundWorker, passing an array snapshot of the fuelings;
        /// completion is handled by BwAbastecimentoOnRunWorkerCompleted.
        /// </summary>
        private void EmitirDocumentoFiscalAbastecimentosPendentes(IEnumerable<IAbastecimento> abastecimentos)
        {
            var bw = new BackgroundWorker();

            bw.DoWork += BwAbastecimentoOnDoWork;
            bw.RunWorkerCompleted += BwAbastecimentoOnRunWorkerCompleted;

            bw.RunWorkerAsync(abastecimentos.ToArray());
        }

        /// <summary>
        /// Runs on the worker thread: shows the loader, sets a warning state with a message, then
        /// asks the emitter to issue the document for the passed array.
        /// </summary>
        private void BwAbastecimentoOnDoWork(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            LoaderProcessoService.MostrarLoader("Processando...");
            Estado = DocumentoFiscalEmissorAviso.Criar().ComMensagem("Emitindo cupom fiscal dos abastecimentos pendentes...");
            _emissorService.EmitirDocumentoFiscalAbastecimentos(doWorkEventArgs.Argument as IAbastecimento[]);
        }
    }
}
