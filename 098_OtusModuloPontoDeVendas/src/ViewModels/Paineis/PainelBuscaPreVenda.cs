/*
 * Builds a list of pre-sale numbers, from the number field or from AdicionarNumeros, and then
 * imports or invoices them. Numbers already in the list, or already referenced by the current
 * PainelDocumentoFiscal pre-document, are skipped. F2 asks the service to merge the listed
 * numbers, cancels merged ones when needed, goes back and emits each remaining pre-sale into
 * PainelDocumentoFiscal, with an offer to copy their observations. F4 takes the first pre-sale
 * returned and makes it effective as an NFC-e on a background task, then prints it or reports
 * success. Both paths fetch through ObterPrevenda, and the list is emptied when the panel closes.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.KeyGesture;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.Services;
using Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using MelriRa.Distributed.Wcf.Main;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Modulo.PontoDeVendas.Projections;
using Application = System.Windows.Application;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelBuscaPreVenda : PainelInteracao<PainelBuscaPreVenda>, IItemMenuRibbon, ITitulo, IMenuRibbon
    {
        private readonly IArquivoAuxiliarService _arquivoAuxiliarService;
        private readonly INfceService _nfceService;
        /// <summary>
        /// Field for the typed number; its command adds the number to the list and is enabled only
        /// while the text is not blank.
        /// </summary>
        private readonly InteracaoComando<string> _interacaoNumero;
        /// <summary>
        /// Selected pre-sales; the Numero of each item is what gets sent to the merge service.
        /// </summary>
        private readonly ItemInteracaoListaPreVenda _interacaoListaPreVendas;
        private readonly IEmissorService _emissorService;

        public ICommand DelCommand { get; protected set; }
        public ICommand F3Command { get; protected set; }
        public CustomDelegateCommand F4Command { get; set; }

        public PainelBuscaPreVenda()
        {
        }

        public PainelBuscaPreVenda(
            IEmissorService emissorService,
            IWService service,
            IArquivoAuxiliarService arquivoAuxiliarService,
            Seletor<IPainel> seletor,
            INfceService nfceService) : base(seletor)
        {
            _emissorService = emissorService;
            _arquivoAuxiliarService = arquivoAuxiliarService;
            _nfceService = nfceService;
            Service = service;
            _interacaoNumero = InteracaoComando<string>.Criar().ComComando(new DelegateCommand(AdicionarNumero, PodePesquisarPorNumero)).Build();
            var interacaoPreVenda = ItemInteracaoBase<ItemInteracaoLongComandoFocusable, InteracaoComando<string>>.Criar().ComDescricao("Número").ComValor(_interacaoNumero).Build();
            _interacaoListaPreVendas = ItemInteracaoBase<ItemInteracaoListaPreVenda, Lista<PreVenda>>.Criar().ComDescricao("Pré-venda(s) selecionada(s)").ComValor(new Lista<PreVenda>()).Build();
            // Both fields are inserted at positions 0 and 1, ahead of any fields the base class
            // already holds.
            Campos.Insert(0, interacaoPreVenda);
            Campos.Insert(1, _interacaoListaPreVendas);

            DelCommand = new DelegateCommand<object>(RemoverItem);
            F4Command = new CustomDelegateCommand(new KeyGestureCustom(System.Windows.Input.Key.F4), GerarNfCe, PodeGerarNFCe);
            // F2 runs asynchronously through F2MethodAsync, which is why the synchronous F2Method
            // override is empty.
            F2Command = new AsyncCommand(F2MethodAsync, CanF2Method);
            F3Command = new DelegateCommand(Pesquisar);
        }

        private bool PodePesquisarPorNumero()
        {
            return !string.IsNullOrWhiteSpace(_interacaoNumero.Dado);
        }

        private void AdicionarNumero()
        {
            try
            {
                // A conversion failure is caught below and shown in a dialog.
                var numero = _interacaoNumero.Dado.ApenasNumeros().ToLong();
                // An already imported number returns early, but the finally block still clears and
                // refocuses the field.
                if (VerificarNumeroJaImportado(numero))
                    return;

                // A duplicate number is ignored without any message.
                if (!_interacaoListaPreVendas.Valor.Itens.Any(a => a.Numero.Equals(numero)))
                {
                    _interacaoListaPreVendas.Valor.Adicionar(Documento<PreVenda>.Criar()
                        .ComNumero(numero)
                        .ComCommand(DelCommand).Build());
                }
            }
            catch (Exception e)
            {
                DialogoFactory.MostrarDialogoConfirma(e.Message, true);
            }
            finally
            {
                _interacaoNumero.Limpar(() => string.Empty);
                _interacaoNumero.SetarFocoNoDado();
            }
        }

        private bool VerificarNumeroJaImportado(long numero)
        {
            // If there is no pre-document, or it has no referenced movements, the result is false
            // and no dialog appears.
            var preDocumentoFiscal = Seletor.Get<PainelDocumentoFiscal>().PreDocumentoFiscal;
            var prevendaJaImportada = preDocumentoFiscal?.MovimentacoesReferenciadas?.Any(x => x.Numero.Equals(numero)) ?? false;

            if (prevendaJaImportada)
                DialogoFactory.MostrarDialogoConfirma($"Pré-venda {numero} já importada nesse documento fiscal", false);
            return prevendaJaImportada;
        }

        /// <summary>
        /// Applies the same checks as manual entry, but without a catch: exceptions reach the
        /// caller, while the field is still cleared.
        /// </summary>
        public void AdicionarNumeros(IEnumerable<long> numerosPreVendas)
        {
            try
            {
                foreach (var numeroPreVenda in numerosPreVendas)
                {
                    if (VerificarNumeroJaImportado(numeroPreVenda) || _interacaoListaPreVendas.Valor.Itens.Any(a => a.Numero.Equals(numeroPreVenda)))
                        continue;

                    _interacaoListaPreVendas.Valor.Adicionar(Documento<PreVenda>.Criar()
                        .ComNumero(numeroPreVenda)
                        .ComCommand(DelCommand).Build());

                }
            }
            finally
            {
                _interacaoNumero.Limpar(() => string.Empty);
                _interacaoNumero.SetarFocoNoDado();
            }
        }

        private void RemoverItem(object item)
        {
            // Uses the command parameter when it is a PreVenda; otherwise it removes the item
            // currently selected in the list.
            var itemTyped = (item as PreVenda) ?? _interacaoListaPreVendas.Valor.ItemSelecionado;
            _interacaoListaPreVendas.Valor.Remover(itemTyped);
            // Moves keyboard focus to the next element, wrapping around, after the removed row is
            // gone.
            Application.Current.MainWindow.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next) { Wrapped = true });
        }

        private void Pesquisar()
        {
            Seletor.Selecionar<PainelPesquisarPreVenda>();
        }

        public override void Load()
        {
        }

        public override void UnLoad()
        {
        }

        public override void FecharMethod()
        {
            base.FecharMethod();
            // Clearing after base.FecharMethod means that reopening the panel starts with an empty
            // list.
            _interacaoListaPreVendas.Valor.Limpar();
        }

        public override bool PodeVoltar()
        {
            return true;
        }

        public override void Dispose()
        {
        }

        private async Task F2MethodAsync()
        {
            LoaderProcessoService.MostrarLoader("Importando pré-vendas...");
            // The task is scheduled on the current synchronization context, so ObterPrevenda and
            // its callback run on the UI context and can touch panels and dialogs. ObterPrevenda
            // catches its own errors, so the IsFaulted branch below only sees failures that escape
            // it.
            await Task.Factory.StartNew(() =>
            {
                ObterPrevenda(preVendas =>
                {
                    // The list is cleared and the panel goes back before emitting, so
                    // PainelDocumentoFiscal is the active panel when each pre-sale is added.
                    _interacaoListaPreVendas.Valor.Limpar();
                    Seletor.Voltar();
                    foreach (var preVenda in preVendas)
                    {
                        Seletor.Get<PainelDocumentoFiscal>().EmitirDocumentoFiscal(preVenda);
                    }

                    // Example: two pre-sales with no observation join to just a newline, which
                    // counts as whitespace, so no question is asked.
                    var observacoes = string.Join(Environment.NewLine, preVendas.Select(x => x.Observacao));
                    if (!string.IsNullOrWhiteSpace(observacoes) && DialogoFactory.MostrarDialogoSimNao(
                            $"Observações da pré-venda:{Environment.NewLine}'{observacoes}'.{Environment.NewLine}Deseja utilizar essa observação na NFC-e?") ==
                        MessageBoxResult.Yes)
                    {
                        Seletor.Get<PainelObservacao>().Reload(observacoes);
                        // The joined text is loaded into PainelObservacao and confirmed through
                        // its F2 command with parameter 1.
                        Seletor.Get<PainelObservacao>().F2Command.Execute(1);
                    }
                });
            }, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.FromCurrentSynchronizationContext()).ContinueWith(task =>
            {
                LoaderProcessoService.EsconderLoader();
                if (task.IsFaulted) { HelperException.ShowLastException(task.Exception, ""); }
            }, CancellationToken.None, TaskContinuationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());
        }

        protected override void F2Method() { }

        private void ObterPrevenda(Action<IEnumerable<MovimentacaoDto>> callback)
        {
            try
            {
                // This is a deferred query over the list, evaluated when the service consumes it.
                var numerosPreVendas = _interacaoListaPreVendas.Valor.Itens.Select(a => a.Numero);
                var preVendas = Service.Canal<IPreVendaModuleService, IEnumerable<MovimentacaoDto>>(service => service.MesclarPreVendas(DadosSistema.IsPaf, numerosPreVendas));
                if (!preVendas.Any())
                {
                    // The message depends on how many numbers were listed: one gives the import
                    // message, more give the merge message.
                    DialogoFactory.MostrarDialogoConfirma(_interacaoListaPreVendas.Valor.Itens.Count == 1 ? "Não foi possível importar a pré-venda" : "Não foi possível mesclar as pré-vendas", false);
                    return;
                }

                // Entries with Situacao code 2 go to the cancel-printing step; entries with code
                // 16 or 12 go to the callback; any other entries are dropped.
                var preVendasMescladas = preVendas.Where(x => x.Situacao.Codigo == 2).ToListEmptyWhenNull();
                var preVendasReais = preVendas.Where(x => x.Situacao.Codigo == 16 || x.Situacao.Codigo == 12);

                if (preVendasReais.IsNull()) return;

                // Cancellation of merged entries is emitted before the callback emits the
                // resulting pre-sales.
                ImprimirPreVendasMescladas(preVendasMescladas);
                callback(preVendasReais);
            }
            catch (Exception e)
            {
                // Any exception, including one thrown inside the callback, is replaced by this
                // generic message.
                DialogoFactory.MostrarDialogoConfirma("Erro ao importar/mesclar pré-venda(s)", false);
            }
        }

        private void ImprimirPreVendasMescladas(IEnumerable<MovimentacaoDto> preVendasMescladas)
        {
            try
            {
                // Runs only when more than one number was listed and the emitter type is
                // PreVendaDAV.
                if (_interacaoListaPreVendas.Valor.Itens.Count <= 1 ||
                    _emissorService.Tipo != TipoMovimentacao.PreVendaDAV) return;

                // The merged entries are fetched again by their Id, and those results are passed
                // to PainelDocumentoFiscal for cancellation.
                var preVendasParaCancelarMescla = Service.Canal<IPreVendaModuleService, IEnumerable<MovimentacaoDto>>(service => service.ObterPreVendasPorNumero(preVendasMescladas.Select(a => a.Id)));
                Seletor.Get<PainelDocumentoFiscal>().EmitirCancelarPreVendasMescladas(preVendasParaCancelarMescla);
                return;
            }
            catch (Exception e)
            {
                DialogoFactory.MostrarDialogoConfirma("Erro ao cancelar pré-vendas mescladas", false);
            }
        }

        protected override bool CanF2Method()
        {
            // F2 is enabled as long as at least one pre-sale is listed.
            return _interacaoListaPreVendas.Valor.Itens.Any();
        }

        public override string Titulo => "Importar pré-venda";

        public IWService Service { get; protected set; }

        protected override void Limpar()
        {
            foreach (var item in Campos)
                item.Limpar();
            base.Limpar();
        }

        private void GerarNfCe()
        {
            LoaderProcessoService.MostrarLoader("Processando...");
            ObterPrevenda(prevendaDto =>
            {
                var preDocumento = Task.Factory.StartNew(() =>
                {
                    // Only the first pre-sale returned is projected, together with the MD5 values
                    // of the authenticated files, and then made effective through the NFC-e
                    // service.
                    var movimentacaoDto = NfceProjections.ProjectedPreVendaDavMovimentacaoDto(prevendaDto.FirstOrDefault(), _arquivoAuxiliarService.Md5ArquivosAutenticados);
                    return Service.Canal<INotaFiscalConsumidorEletronicaModuleService, MovimentacaoDto>(service => service.EfetivarPreDocumentoFiscal(movimentacaoDto));
                });
                // The continuation runs on the UI context, so dialogs and panel navigation are
                // allowed here.
                preDocumento.ContinueWith(task =>
                {
                    try
                    {
                        // A failed task is turned into an exception that carries only the inner
                        // exception's message, which the catch below shows.
                        if (task.Exception.IsNotNull())
                            throw new Exception(task.Exception.InnerException.Message);
                        var movimentacaoDto = task.Result;

                        // When the returned Situacao code is 6, the observation of the last
                        // history entry becomes the error message.
                        if (movimentacaoDto.Situacao.Codigo == 6)
                            throw new Exception(movimentacaoDto.Historicos.LastOrDefault().Observacao);
                        // With no NFC-e service, a success dialog is shown; otherwise the service
                        // is cast to NfceService and prints the returned movement.
                        if (_nfceService.IsNull()) 
                            DialogoFactory.MostrarDialogoConfirma("NFC-e transmitida com sucesso", false);
                        else
                            _nfceService.To<NfceService>().Imprimir(movimentacaoDto);
                        return;
                    }
                    catch (Exception e)
                    {
                        DialogoFactory.MostrarDialogoConfirma(e.Message, false);
                        return;
                    }
                    finally
                    {
                        // Whatever the outcome, the loader is hidden and the panel goes back.
                        LoaderProcessoService.EsconderLoader();
                        Seletor.Voltar();
                    }
                }, TaskScheduler.FromCurrentSynchronizationContext());
            });
        }

        private bool PodeGerarNFCe()
        {
            // F4 is enabled only while the system flag that allows NFC-e from PreVendaDAV is set.
            return DadosSistema.PodeEmitirNFCePreVendaDav;
        }

        /// <summary>
        /// The ribbon entry reuses F4Command, so its label shows the key gesture of that command.
        /// </summary>
        public IEnumerable<ItemMenuAtalho> MenuRibbon => new List<ItemMenuAtalho>
        {
            new ItemMenuAtalho(F4Command.KeyGesture.Descricao, "Gerar NFC-e", F4Command)
        };

        /// <summary>
        /// F11 is the key gesture that opens this panel from the menu.
        /// </summary>
        public KeyGestureCustom Key => new KeyGestureCustom(System.Windows.Input.Key.F11);

        public string ToolTip => Titulo;
    }
}
