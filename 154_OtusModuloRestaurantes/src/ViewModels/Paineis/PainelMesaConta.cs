/*
 * Holds the order items of one table or tab in a restaurant sales screen and sends them to the
 * restaurant module service. Items arrive from menu and quick-menu events or from direct calls,
 * get a quantity (fixed, from a scale, or typed by hand) and are added to ListaItemMesaConta as
 * unconfirmed items. Saved items are loaded back as confirmed items. Gravar first prints
 * production tickets for items not yet printed, then projects every item to DTOs, saves them and,
 * on success, clears this panel and its sibling panels. The sibling panels reached through
 * _seletorDireito (waiter, customer, table number, number, delivery date, title) act as shared
 * state that is read each time an item is added, printed or shown. Ticket text is built line by
 * line by CriarImpresso and its static helpers, at 42 or 32 columns depending on the paper roll.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using NClone;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Reports;
using Otus.Infraestrutura.Services;
using Otus.Infraestrutura.ViewModels.Restaurante.Events;
using Otus.Infraestrutura.ViewModels.Restaurante;
using Otus.Infraestrutura.ViewModels.MenuRapido.Events;
using Otus.Infraestrutura.ViewModels.MenuRapido;
using Otus.Modulo.Restaurantes.Events;
using Otus.Modulo.Restaurantes.Reports;
using HelperException = MelriRa.Infrastructure.Crosscutting.Mvvm.HelperException;

namespace Otus.Modulo.Restaurantes.ViewModels.Paineis
{
    public class PainelMesaConta : UpdateViewBindableBase, IPainel
    {
        /// <summary>
        /// Placed in front of every item description line and every CANCELADO banner line built
        /// here; the lines go to the non-fiscal printer service with this prefix still in place.
        /// The constant is public, so other code can refer to the same marker.
        /// </summary>
        public const string MarcadorNegrito = "\u0002";
        /// <summary>
        /// The right-hand selector. It holds the sibling panels whose current values (waiter,
        /// customer, table number, number, delivery date) feed new items, tickets and captions, and
        /// it switches between those panels.
        /// </summary>
        private readonly Seletor<IPainel> _seletorDireito;
        /// <summary>
        /// The other selector. Its PainelChanged event drives Habilitado, and Load uses its
        /// PainelCardapioBase to reset the menu position.
        /// </summary>
        private readonly Seletor<IPainel> _seletor;
        private readonly IBalancaService _balancaService;
        private readonly IWService _service;
        private readonly IImpressoraNaoFiscalService _impressoraNaoFiscalService;
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;
        private readonly IRepositoryRead<Impressora> _impressoraRepositoryRead;
        private readonly IRepositoryRead<Pessoa> _pessoaRepositoryRead;
        private readonly ISessaoService _sessaoService;
        /// <summary>
        /// Set through SetarFecharView. Gravar invokes it in its finally block after any save
        /// attempt made with a nonzero Numero, whether that attempt succeeded or failed.
        /// </summary>
        private Action _acaoFecharView;

        public PainelMesaConta(Seletor<IPainel> seletorDireito, Seletor<IPainel> seletor,
            IEventPublisher eventPublisher, IBalancaService balancaService, IWService service,
            IImpressoraNaoFiscalService impressoraNaoFiscalService,
            IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead,
            IRepositoryRead<Impressora> impressoraRepositoryRead,
            IRepositoryRead<Pessoa> pessoaRepositoryRead, ISessaoService sessaoService)
        {
            _seletorDireito = seletorDireito;
            _seletor = seletor;
            _balancaService = balancaService;
            _service = service;
            _impressoraNaoFiscalService = impressoraNaoFiscalService;
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
            _impressoraRepositoryRead = impressoraRepositoryRead;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _sessaoService = sessaoService;

            // A scale that fails to start only shows the error and does not stop construction.
            // ObterQuantidade later falls back to manual entry when reading the scale fails.
            try
            {
                _balancaService.Inicializar(false);   
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
            }
            

            // Created before any subscription below uses it. Every command predicate and every
            // event handler reads this list.
            ListaItemMesaConta = new Lista<ItemMesaContaViewModel>();

            // Whenever the current item changes, the title panel shows its description. The update
            // goes through ThreadPrincipal.Executar so the title is changed on the main thread.
            ListaItemMesaConta.WhenAlterouItemSelecionado
                .Subscribe(x => ThreadPrincipal.Executar(() =>
                    _seletorDireito.Get<IPainelTitulo>().AlterarTitulo(x.Descricao))
                );

            // After every change to the list, the finish button caption and the count of
            // non-cancelled items are recomputed.
            ListaItemMesaConta.AlterouEvent += ListaItemMesaContaOnAlterouEvent;
            AlterarGarcomCommand = new AsyncCommand(AlterarGarcom);
            AlterarDataHoraEntregaRetiradaCommand = new AsyncCommand(AlterarDataHoraEntregaRetirada);
            // The predicate always allows the command. The permission check happens inside
            // CancelarItemMesaConta, and only for items that already have an Id.
            CancelarItemMesaContaCommand = new AsyncCommand<ItemMesaContaViewModel>(CancelarItemMesaConta,
                x => true);

            // Both move commands also need the list to report that a move is possible, so the
            // buttons turn off at either end of the list.
            MoverParaCimaCommand = new DelegateCommand(() => ListaItemMesaConta.PosicionarNoAnterior(),
                () => ListaItemMesaConta.IsNotNull() && ListaItemMesaConta.PodeMoverParaCima());

            MoverParaBaixoCommand = new DelegateCommand(() => ListaItemMesaConta.PosicionarNoProximo(),
                () => ListaItemMesaConta.IsNotNull() && ListaItemMesaConta.PodeMoverParaBaixo());

            // Moving the whole table needs a positive Numero, no unconfirmed item still pending
            // and no item already marked, because TransferirMesa marks every item itself. It also
            // needs the transfer permission.
            TransferirMesaContaCommand = new DelegateCommand(TransferirMesa,
                () => ListaItemMesaConta.IsNotNull()
                      && ListaItemMesaConta.Numero > 0
                      && ListaItemMesaConta.Itens.All(x => !(x is ItemMesaContaNaoConfirmadoViewModel))
                      && ListaItemMesaConta.Itens.All(x => !x.Selecionado)
                      && PodeTransferirMesa());

            // Moving only some items needs at least one marked item plus the same transfer
            // permission as moving the whole table.
            TransferirItensCommand = new DelegateCommand(TransferirItens,
                () => ListaItemMesaConta.IsNotNull()
                      && ListaItemMesaConta.Itens.Any(x => x.Selecionado)
                      && PodeTransferirMesa());

            // Save is available only while Habilitado is true. SeletorOnPainelChanged turns
            // Habilitado off while an add-ons or components panel is open on the other selector.
            GravarCommand = new AsyncCommand(Gravar, () => Habilitado);

            SelecionarItemCommand = new DelegateCommand(SelecionarItem);
            // Reprinting needs at least one marked item and the reprint permission (see
            // PodeReimprimir).
            ReimprimirCommand = new AsyncCommand(Reimprimir, PodeReimprimir);

            // Handles a menu item chosen on the menu panel. The quantity comes from the menu item,
            // or from the scale or manual entry for weighable products. The continuation then
            // checks the result, reads the sibling panels and adds the new item on the main
            // thread.
            eventPublisher.GetEvent<ItemCardapioSelecionadoRetaguardaEvent>(async @event =>
                await ObterQuantidade(@event.ItemCardapioViewModel.ItemCardapio.ProdutoServicoEmpresa,
                        @event.ItemCardapioViewModel.ItemCardapio.Quantidade)
                    .ContinueWith(task =>
                    {
                        // The quantity task faults when ObterQuantidade throws, for example when a
                        // manual entry minus the tare is zero or less. The error is shown and
                        // nothing is added.
                        if (task.IsFaulted)
                        {
                            HelperException.ShowLastException(task.Exception);
                            return;
                        }

                        try
                        {
                            // A quantity of zero or below is thrown into the catch below, so the
                            // message is shown and no item is created.
                            if (task.Result <= decimal.Zero)
                            {
                                throw new Exception("Peso inválido");
                            }
                            
                            // Waiter, customer and table number are read from the sibling panels
                            // at the moment the item is added and passed into the new item.
                            var garcom = _seletorDireito.Get<PainelGarcom>().Garcons.ItemSelecionado;
                            var pessoaRestaurante = _seletorDireito.Get<PainelPessoa>().Pessoa;
                            var numeroMesa = _seletorDireito.Get<PainelIndicarMesa>().NumeroMesa;

                            ThreadPrincipal.Executar(() =>
                            {
                                // The product is read again by Id. When it is found it replaces
                                // the product held by the menu item; when FindOne returns null,
                                // the menu's existing product stays in use.
                                var produtoServicoEmpresa = _produtoServicoEmpresaRepositoryRead.FindOne(EntityBaseSpecification<ProdutoServicoEmpresa>.PorId(@event.ItemCardapioViewModel.ItemCardapio.ProdutoServicoEmpresa.Id));

                                if (produtoServicoEmpresa.IsNotNull())
                                {
                                    @event.ItemCardapioViewModel.ItemCardapio
                                        .AtualizarProdutoEmpresa(produtoServicoEmpresa);
                                }

                                // Add-on product references are loaded in one GetById call and
                                // then matched to each add-on by Id. An add-on with no match gets
                                // the FirstOrDefault null passed to AtualizarProdutoEmpresa.
                                var produtosReferenciaIds = @event.ItemCardapioViewModel.AdicionaisSelecionados.Select(x => x.ItemAdicional.ProdutoEmpresaReferencia);

                                if (produtosReferenciaIds.Any())
                                {
                                    var produtosReferenciados =  _produtoServicoEmpresaRepositoryRead.GetById(produtosReferenciaIds.ToArray());

                                    foreach (var itemAdicionalViewModel in @event.ItemCardapioViewModel.AdicionaisSelecionados)
                                    {
                                        itemAdicionalViewModel.ItemAdicional
                                            .AtualizarProdutoEmpresa(produtosReferenciados.FirstOrDefault(x => x.Id.Equals(itemAdicionalViewModel.ItemAdicional.ProdutoEmpresaReferencia)));
                                    }
                                }
                                

                                // The number comes from PainelInformarMesaConta. AlterouQuantidade
                                // is passed so that a quantity change on the item refreshes Total
                                // here. Add-ons and removed components are projected to DTOs, and
                                // the department comes from the system data.
                                ListaItemMesaConta.Adicionar(new ItemMesaContaNaoConfirmadoViewModel(
                                    @event.ItemCardapioViewModel.ItemCardapio, garcom, pessoaRestaurante,
                                    @event.ItemCardapioViewModel.Impressora,
                                    @event.ItemCardapioViewModel.ImpressoraProduto,
                                    _seletorDireito.Get<PainelInformarMesaConta>().Numero,
                                    AlterouQuantidade,
                                    numeroMesa, 
                                    ItemMesaContaProjection.ProjectedAsCollectionDto(@event.ItemCardapioViewModel.AdicionaisSelecionados),
                                    ItemMesaContaProjection.ProjectedAsCollectionDto(@event.ItemCardapioViewModel.ComponentesRemovidos), DadosSistema.ObterDepartamentoVenda().DepartamentoVendaReferencia, task.Result));
                            });

                        }
                        catch (Exception e)
                        {
                            HelperException.ShowLastException(e);
                        }
                    }));


            // An observation is saved only onto the current item, and only when that item is still
            // unconfirmed. If no item is current, or the current item is confirmed, the event is
            // ignored.
            eventPublisher.GetEvent<ObservacaoSelecionadaRetaguardaEvent>(@event =>
            {
                if (ListaItemMesaConta.PossuiItemSelecionado && ListaItemMesaConta.ItemSelecionado is ItemMesaContaNaoConfirmadoViewModel)
                {
                    ThreadPrincipal.Executar(() =>
                    {
                        ListaItemMesaConta.ItemSelecionado.SalvarObservacao(@event.Observacao);
                    });
                }
            });
            
            // Menu Rápido - item selecionado
            eventPublisher.GetEvent<ItemMenuRapidoSelecionadoRetaguardaEvent>(async @event =>
                await ObterQuantidade(@event.ItemMenuRapidoViewModel.ItemMenuRapido.ProdutoServicoEmpresa,
                        @event.ItemMenuRapidoViewModel.ItemMenuRapido.Quantidade)
                    .ContinueWith(task =>
                    {
                        if (task.IsFaulted)
                        {
                            HelperException.ShowLastException(task.Exception);
                            return;
                        }

                        try
                        {
                            // Zero or negative quantities are rejected exactly as in the menu
                            // handler.
                            if (task.Result <= decimal.Zero)
                            {
                                throw new Exception("Peso inválido");
                            }
                            
                            var garcom = _seletorDireito.Get<PainelGarcom>().Garcons.ItemSelecionado;
                            var pessoaRestaurante = _seletorDireito.Get<PainelPessoa>().Pessoa;
                            var numeroMesa = _seletorDireito.Get<PainelIndicarMesa>().NumeroMesa;

                            ThreadPrincipal.Executar(() =>
                            {
                                var produtoServicoEmpresa = _produtoServicoEmpresaRepositoryRead.FindOne(EntityBaseSpecification<ProdutoServicoEmpresa>.PorId(@event.ItemMenuRapidoViewModel.ItemMenuRapido.ProdutoServicoEmpresa.Id));
                                if (produtoServicoEmpresa.IsNotNull())
                                {
                                    @event.ItemMenuRapidoViewModel.ItemMenuRapido
                                        .AtualizarProdutoEmpresa(produtoServicoEmpresa);
                                }

                                var produtosReferenciaIds = @event.ItemMenuRapidoViewModel.AdicionaisSelecionados.Select(x => x.ItemAdicionalMenuRapido.ProdutoEmpresaReferencia);

                                if (produtosReferenciaIds.Any())
                                {
                                    var produtosReferenciados = _produtoServicoEmpresaRepositoryRead.GetById(produtosReferenciaIds.ToArray());

                                    foreach (var itemAdicionalViewModel in @event.ItemMenuRapidoViewModel.AdicionaisSelecionados)
                                    {
                                        itemAdicionalViewModel.ItemAdicionalMenuRapido
                                            .AtualizarProdutoEmpresa(produtosReferenciados.FirstOrDefault(x => x.Id.Equals(itemAdicionalViewModel.ItemAdicionalMenuRapido.ProdutoEmpresaReferencia)));
                                    }
                                }
                                
                                // Unlike the menu handler, ResumoObservacoesAgrupadas is passed to
                                // the constructor before the quantity.
                                ListaItemMesaConta.Adicionar(new ItemMesaContaNaoConfirmadoViewModel(
                                    @event.ItemMenuRapidoViewModel.ItemMenuRapido, garcom, pessoaRestaurante,
                                    @event.ItemMenuRapidoViewModel.Impressora,
                                    @event.ItemMenuRapidoViewModel.ImpressoraProduto,
                                    _seletorDireito.Get<PainelInformarMesaConta>().Numero,
                                    AlterouQuantidade,
                                    numeroMesa,
                                    ItemMesaContaProjection.ProjectedAsCollectionDto(@event.ItemMenuRapidoViewModel.AdicionaisSelecionados),
                                    ItemMesaContaProjection.ProjectedAsCollectionDto(@event.ItemMenuRapidoViewModel.ComponentesRemovidos), DadosSistema.ObterDepartamentoVenda().DepartamentoVendaReferencia, @event.ItemMenuRapidoViewModel.ResumoObservacoesAgrupadas, task.Result));
                            });
                        }
                        catch (Exception e)
                        {
                            HelperException.ShowLastException(e);
                        }
                    }));
            
            // Each time the other selector changes panel, Habilitado is recomputed.
            _seletor.PainelChanged += SeletorOnPainelChanged;
        }

        /// <summary>
        /// Returns true only when the list exists, at least one item is marked and the session has
        /// the reprint permission. In every other case it returns false.
        /// </summary>
        private bool PodeReimprimir()
        {
            if (ListaItemMesaConta.IsNotNull())
            {
                if (ListaItemMesaConta.Itens.Any(x => x.Selecionado))
                {
                    return DadosSistema.VerificarPermissao<Restaurante, PermitirReimprimirItensRestaurante>();   
                }
            }

            return false;
        }

        /// <summary>
        /// Sets Habilitado on the PainelMesaConta that _seletorDireito holds. The value is false
        /// while the other selector shows a menu add-ons, quick-menu add-ons or components panel,
        /// and true for any other panel.
        /// </summary>
        private void SeletorOnPainelChanged(object sender, IPainel painel)
        {
            _seletorDireito.Get<PainelMesaConta>().Habilitado =
                !_seletor.Painel.Is<PainelCardapioAdicionaisBase>()
                && !_seletor.Painel.Is<PainelMenuRapidoAdicionaisBase>()
                && !_seletor.Painel.Is<PainelComponentesRetaguarda>();
        }

        /// <summary>
        /// Passed to every new item and used as the NumeroItens change callback, so both Total and
        /// ExibirTotal are raised again whenever a quantity or the item count changes.
        /// </summary>
        private void AlterouQuantidade()
        {
            RaisePropertiesChanged(() => Total, () => ExibirTotal);
        }
        
        private void ListaItemMesaContaOnAlterouEvent(
            object sender, IEnumerable<ItemMesaContaViewModel> itemMesaContaViewModels)
        {
            AtualizarDescricaoBotaoFinalizar();
            AtualizarNumeroItens();
        }

        private void AtualizarDescricaoBotaoFinalizar()
        {
            // The caption counts cancelled items too: any item at all gives "Gravar", and an empty
            // list gives "Cancelar".
            DescricaoBotaoFinalizar = ListaItemMesaConta.Itens.Any() ? "Gravar" : "Cancelar";
        }

        private void AtualizarNumeroItens()
        {
            // Cancelled items are left out. For example, five items with two of them cancelled
            // give 3.
            NumeroItens = ListaItemMesaConta.Itens.Count(item => !item.Cancelado);
        }

        /// <summary>
        /// Starts from the given menu quantity when it is positive, otherwise from 1. Products that
        /// are not a weighable ProdutoEmpresa, or whose unit of measure is a unit, return that
        /// value at once. Otherwise the scale weight, minus the tare, replaces it. For example,
        /// 0.750 read with a tare of 0.050 gives 0.700.
        /// </summary>
        private async Task<decimal> ObterQuantidade(ProdutoServicoEmpresa produtoServicoEmpresa, decimal quantidadeItemCardapio = 0)
        {
            var quantidade = quantidadeItemCardapio > decimal.Zero ? quantidadeItemCardapio : decimal.One;

            // The Pesavel check uses != true, so a null product, a null Produto or an unset flag
            // all take the early return.
            if (produtoServicoEmpresa.To<ProdutoEmpresa>()?.Produto?.Pesavel != true || produtoServicoEmpresa.ProdutoServico.UnidadeMedida.IsUnidade)
            {
                return quantidade;
            }

            try
            {
                // If the countdown title cannot be set (for example, if getting the scale timeout
                // throws), the error message is shown and the user goes straight to manual entry
                // without the scale being read.
                ThreadPrincipal.Executar(() => _seletorDireito.Get<IPainelTitulo>().AlterarTituloTimer("Aguardando dados da balança...", _balancaService.ObterTimeOut()));
            }
            catch (Exception e)
            {
                DialogoFactory.MostrarDialogoConfirma(e.Message, false);
                return SolicitarLancamentoManual(produtoServicoEmpresa);
            }
            
            try
            {
                var resultadoBalanca = await _balancaService.LerPeso();
                quantidade = resultadoBalanca.Peso;
                
                // The tare is subtracted only when it is greater than zero. A reading of 0.040
                // with a tare of 0.050 gives -0.010, which the check below turns into manual
                // entry.
                produtoServicoEmpresa.To<ProdutoEmpresa>().ToDo(x => quantidade = x.Tara > decimal.Zero ? quantidade - x.Tara : quantidade);
                
                if (quantidade <= decimal.Zero)
                {
                    // Thrown so that the catch below sends the user to manual entry without the
                    // timeout message.
                    throw new NaoFoiPossivelObterDadosBalancaException();
                }
            }
            catch (NaoFoiPossivelObterDadosBalancaException)
            {
                return SolicitarLancamentoManual(produtoServicoEmpresa); 
            }
            catch (Exception)
            {
                DialogoFactory.MostrarDialogoConfirma("Timeout - Não foi possível obter dados da balança.", false);
                return SolicitarLancamentoManual(produtoServicoEmpresa);
            }
            finally
            {
                // Runs on every path. Because the manual-entry call inside a catch is evaluated
                // before the finally block, the countdown title is cleared only after that dialog
                // has closed.
                ThreadPrincipal.Executar(() => _seletorDireito.Get<IPainelTitulo>().ForcarLimparTitulo());
            }
            
            return quantidade;
        }

        /// <summary>
        /// Asks for the quantity in a dialog, passing the current sale price and the PAF-ECF flag,
        /// and subtracts the tare when there is one. A positive result is returned. Otherwise it
        /// throws, so the ObterQuantidade task faults and the caller shows the message. For
        /// example, 0.030 entered with a tare of 0.050 throws the message that names the tare.
        /// </summary>
        private static decimal SolicitarLancamentoManual(ProdutoServicoEmpresa produtoServicoEmpresa)
        {
            var resultado = DialogoFactory.MostrarDialogoLancamentoManual(produtoServicoEmpresa.Preco.PrecoVendaVigente, DadosSistema.IsPafEcf);
            produtoServicoEmpresa.To<ProdutoEmpresa>().ToDo(x => resultado = x.Tara > decimal.Zero ? resultado - x.Tara : resultado);

            if (resultado > decimal.Zero)
            {
                return resultado;
            }
            
            // When the product has a tare, the message shows it to three decimals so the user can
            // see that the typed weight has to be larger than it.
            if ((produtoServicoEmpresa.To<ProdutoEmpresa>()?.Tara ?? decimal.Zero) > decimal.Zero)
            {
                throw new Exception($"Quantidade inválida! O peso deve considerar a tara de {produtoServicoEmpresa.To<ProdutoEmpresa>().Tara.FormatarCampoValor(3)} informada no cadastro do produto");
            }
            throw new Exception("Quantidade inválida!");
        }

        /// <summary>
        /// TipoRestaurante supplies the word shown for the kind of service, in this caption and in
        /// the ticket header.
        /// </summary>
        public string DescricaoTransferirMesaConta => $"Transferir {DadosSistema.TipoRestaurante}";

        public string DescricaoBotaoFinalizar
        {
            get => GetProperty(() => DescricaoBotaoFinalizar);
            set => SetProperty(() => DescricaoBotaoFinalizar, value);
        }

        private void SelecionarItem()
        {
            // Toggles the mark on the current item. Marked items drive the item-transfer and
            // reprint commands and what Reimprimir prints.
            ListaItemMesaConta.ItemSelecionado.Selecionado = !ListaItemMesaConta.ItemSelecionado.Selecionado;
        }

        private void TransferirItens()
        {
            // Only switches to the transfer panel and sets its title. The transfer itself is left
            // to PainelTransferir.
            _seletorDireito.Selecionar<PainelTransferir>();
            _seletorDireito.Get<IPainelTitulo>().AlterarTitulo("Transferindo itens");
        }

        private bool PodeTransferirMesa()
        {
            return DadosSistema.VerificarPermissao<Restaurante, PermitirTransferenciaMesaConta>();
        }

        private void TransferirMesa()
        {
            // Every item is marked before the transfer panel opens, so moving the whole table goes
            // through the same marked-item path as TransferirItens.
            _seletorDireito.Get<IPainelTitulo>().AlterarTitulo($"Transferindo {DadosSistema.TipoRestaurante}");

            foreach (var item in ListaItemMesaConta.Itens)
            {
                item.Selecionado = true;
            }

            _seletorDireito.Selecionar<PainelTransferir>();
        }

        /// <summary>
        /// When ListaItemMesaConta.Numero is zero, nothing is printed or sent: the panels are
        /// cleared and the selector goes back. Otherwise the steps run in this order: choose
        /// delivery, print, project to DTOs, save, then handle the result on the main thread.
        /// </summary>
        private async Task Gravar()
        {
            if (ListaItemMesaConta.Numero != 0)
            {
                try
                {
                    LoaderProcessoService.MostrarLoader("Processando...");

                    // The delivery choice and delivery date are read before printing, so the
                    // tickets and the saved DTOs use the same values.
                    var enviarPedidoParaEntregaPeloDelivery = _seletorDireito.Get<PainelInformarMesaConta>().IsDelivery;
                    var dataHoraEntregaRetirada = _seletorDireito.Get<PainelEntregaRetirada>().DataHoraEntregaRetirada;

                    // The question is asked only when the system says a delivery prompt is needed
                    // and the panel is not already marked as delivery. Answering Yes turns the
                    // order into a delivery for this save only.
                    if (DadosSistema.DeveSolicitarRestauranteDelivery() && !_seletorDireito.Get<PainelInformarMesaConta>().IsDelivery
                                                                        && DialogoFactory
                                                                            .MostrarDialogoSimNao(
                                                                                "Deseja enviar o pedido para a entrega pelo Delivery?",
                                                                                false) == MessageBoxResult.Yes)
                    {
                        enviarPedidoParaEntregaPeloDelivery = true;
                    }
                    
                    // Printing runs before the projection below, so anything SetarImpresso changes
                    // on the printed items is already in place when the DTOs are built.
                    await Imprimir(enviarPedidoParaEntregaPeloDelivery, dataHoraEntregaRetirada);

                    var itens = ItemMesaContaProjection.ProjectedAsCollectionDto(ListaItemMesaConta.Itens).ToList();

                    if (enviarPedidoParaEntregaPeloDelivery)
                    {
                        // The delivery flag and date are written to the DTOs, not to the view
                        // models, so the items on screen stay as they are.
                        foreach (var item in itens)
                        {
                            item.CriadoPeloDelivery = true;
                            item.DataHoraEntregaRetirada = dataHoraEntregaRetirada;
                        }    
                    }

                    // The service errors are handled inside the continuation, so they do not reach
                    // the catch below. A message containing "Fechada" means the table is closed:
                    // the panel is cleared and the user is told the new items were not saved. Any
                    // other error is shown and the panel keeps its items so the user can try
                    // again.
                    await _service.Canal<IRestauranteModuleService>(x => x.Salvar(itens, DadosSistema.DeveImprimirAmbienteProducaoPainelPedido)).ContinueWith(task =>
                    {
                        ThreadPrincipal.Executar(() =>
                        {
                            if (task.IsFaulted)
                            {
                                if (task.Exception.GetLastException().Message.Contains("Fechada"))
                                {
                                    DialogoFactory.MostrarDialogoConfirma(
                                        $"A {DadosSistema.TipoRestaurante} está fechada.\n" +
                                            $"O documento fiscal já foi emitido!\n" +
                                            $"Os novos itens não serão gravados!");

                                    Limpar();
                                    _seletorDireito.VoltarTudo();
                                    return;
                                }

                                HelperException.ShowLastException(task.Exception);
                                return;
                            }

                            // The delivery event is raised only after a successful save, and it
                            // carries the same DTOs and date that were saved.
                            if (enviarPedidoParaEntregaPeloDelivery)
                            {
                                OnPublicouItensDeliveryEvent(new ChamarDeliveryEvent(new ChamarDeliveryDto{Itens = itens, DataHoraEntregaRetirada = dataHoraEntregaRetirada}));
                            }

                            Limpar();
                            _seletorDireito.VoltarTudo();
                        });
                    });
                }
                catch (Exception e)
                {
                    HelperException.ShowLastException(e);
                }
                finally
                {
                    // Runs after the awaited save continuation, whatever the outcome. It hides the
                    // loader and calls the close action when one is set.
                    LoaderProcessoService.EsconderLoader();
                    _acaoFecharView?.Invoke();
                }
            }
            else
            {
                Limpar();
                _seletorDireito.VoltarTudo();
            }
        }

        /// <summary>
        /// When configured, the consumption statement prints first, on the calling thread. The
        /// production tickets then run as a task on the current synchronization context's
        /// scheduler, so this method must be called from a thread that has one (the UI thread), and
        /// the ticket work runs there, not on a pool thread.
        /// </summary>
        private Task Imprimir(bool pedidoParaEntregaPeloDelivery, DateTime dataHoraEntregaRetirada)
        {
            if (DadosSistema.DeveImprimirDemonstrativoConsumo())
            {
                ImprimirDemonstrativoConsumo(ListaItemMesaConta.Itens);
            }

            return Task.Factory.StartNew(() =>
            {
                // Three separate sources of unprinted work: items with a production printer, items
                // with a product printer, and items with at least one add-on that has its own
                // printer path. One item can appear in more than one list.
                var itensNaoImpressos = ListaItemMesaConta.Itens.Where(x => x.Impressora.IsNotNull() && !x.Impresso).ToListEmptyWhenNull();
                var itensProdutosNaoImpressos = ListaItemMesaConta.Itens.Where(x => x.ImpressoraProduto.IsNotNull() && !x.Impresso).ToListEmptyWhenNull();
                var itensAdicionaisNaoImpressos = ListaItemMesaConta.Itens.Where(x => !x.Impresso && x.Adicionais.Itens.Any(y => !string.IsNullOrEmpty(y.ImpressoraCaminho))).ToListEmptyWhenNull();

                // Every printer description in use, with duplicates kept. The ticket header uses
                // the distinct values. For example, [Kitchen, Kitchen, Bar] gives "1/2 -
                // Kitchen,Bar" on the first ticket and "2/2 - Kitchen,Bar" on the second.
                var ambientesProducaoUtilizados = itensNaoImpressos.Select(x => x.Impressora.Descricao)
                    .Concat(itensProdutosNaoImpressos.Select(x => x.ImpressoraProduto.Descricao))
                    .Concat(itensAdicionaisNaoImpressos.SelectMany(x => x.Adicionais.Itens.Where(y => !string.IsNullOrEmpty(y.ImpressoraCaminho)).Select(y => y.ImpressoraDescricao)))
                    .ToListEmptyWhenNull();

                // When production printing is turned off, no ticket is printed and only the items
                // with a production printer are marked as printed.
                if (DadosSistema.DeveImprimirAmbienteProducaoPainelPedido)
                {
                    var contador = 0;
                    // One ticket per production printer. Items whose printer has an empty path are
                    // left out and stay unprinted.
                    foreach (var grupo in itensNaoImpressos.Where(i => !string.IsNullOrEmpty(i.Impressora.Caminho)).GroupBy(x => x.Impressora.Id))
                    {
                        contador++;
                        var impressora = grupo.First().Impressora;

                        try
                        {
                            // contador is shared by all three loops, so numbering goes on across
                            // production, product and add-on tickets.
                            var ambiente = $"{contador}/{ambientesProducaoUtilizados.Distinct().Count()} - {string.Join(",", ambientesProducaoUtilizados.Distinct())}";
                            var impressao = CriarImpresso(grupo.Select(x => x).ToList(), pedidoParaEntregaPeloDelivery, false, dataHoraEntregaRetirada, ambiente, impressora.Descricao);
                            // The configuration chooses between highlighted and normal printing.
                            // The same choice is repeated for every ticket in this method and in
                            // Reimprimir.
                            if (DadosSistema.ConfiguracaoDto.Saida.UtilizarFonteMaiorImprimirPedidoNoAmbienteDeProducao.Valor)
                            {
                                _impressoraNaoFiscalService.ImprimirComDestaque(impressao, impressora.Caminho,
                                    impressora.AvancoPapel);
                            }
                            else
                            {
                                _impressoraNaoFiscalService.Imprimir(impressao, impressora.Caminho,
                                    impressora.AvancoPapel);
                            }
                            // Items are marked as printed only after the print call returns. If a
                            // printer fails, its group stays unprinted and the next save picks
                            // those items up again.
                            foreach (var item in grupo)
                            {
                                item.SetarImpresso();
                            }
                        }
                        catch (Exception e)
                        {
                            // Errors are handled per printer, so one failing printer does not stop
                            // the tickets for the other printers.
                            HelperException.ShowLastException(e,
                                $" Impressora: {impressora.Descricao}");
                        }
                    }

                    foreach (var grupo in itensProdutosNaoImpressos.Where(i =>
                        !string.IsNullOrEmpty(i.ImpressoraProduto.Caminho)).GroupBy(x => x.ImpressoraProduto.Id))
                    {
                        contador++;

                        var impressoraProduto = grupo.First().ImpressoraProduto;
                        var impressora = grupo.First().Impressora;

                        // When the group's first item has the same production printer Id as this
                        // product printer, the group is skipped, so the same printer does not get
                        // a second ticket for those items.
                        if (impressora.IsNotNull())
                        {
                            var impressoraTexto = impressora.Id;
                            if (impressoraTexto.Equals(impressoraProduto.Id))
                            {
                                continue;
                            }
                        }

                        try
                        {
                            var ambiente = $"{contador}/{ambientesProducaoUtilizados.Distinct().Count()} - {string.Join(",", ambientesProducaoUtilizados.Distinct())}";
                            var impressao = CriarImpresso(grupo.Select(x => x).ToList(), pedidoParaEntregaPeloDelivery, false, dataHoraEntregaRetirada, ambiente, impressoraProduto.Descricao);
                            if (DadosSistema.ConfiguracaoDto.Saida.UtilizarFonteMaiorImprimirPedidoNoAmbienteDeProducao.Valor)
                            {
                                _impressoraNaoFiscalService.ImprimirComDestaque(impressao, impressoraProduto.Caminho,
                                    impressoraProduto.AvancoPapel);
                            }
                            else
                            {
                                _impressoraNaoFiscalService.Imprimir(impressao, impressoraProduto.Caminho,
                                    impressoraProduto.AvancoPapel);
                            }

                            foreach (var item in grupo)
                            {
                                item.SetarImpresso();
                            }
                        }
                        catch (Exception e)
                        {
                            HelperException.ShowLastException(e,
                                $" Impressora: {impressoraProduto.Descricao}");
                        }
                    }

                    // Each add-on group with a printer path gets its own one-line ticket. These
                    // tickets do not change Impresso on the item.
                    foreach (var item in itensAdicionaisNaoImpressos)
                    {
                        foreach (var grupo in item.Adicionais.Itens.Where(i =>
                            !string.IsNullOrEmpty(i.ImpressoraCaminho)).GroupBy(x => x.ImpressoraReferencia))
                        {
                            contador++;
                            // The printer is loaded by its reference for every group, not taken
                            // from the add-on DTO; the DTO only supplies the path used for the
                            // filter above.
                            var impressoraAdicional = _impressoraRepositoryRead.GetById(grupo.First().ImpressoraReferencia.TryParseReferencia());
                            try
                            {
                                var ambiente = $"{contador}/{ambientesProducaoUtilizados.Distinct().Count()} - {string.Join(",", ambientesProducaoUtilizados.Distinct())}";
                                // A deep clone of the object graph is made, so replacing the
                                // description, quantity and add-ons for this ticket leaves the
                                // listed item unchanged. Description and quantity come from the
                                // group's first add-on.
                                var itemAdicional = Clone.ObjectGraph(item);
                                itemAdicional.Descricao = grupo.First().DescricaoTela;
                                itemAdicional.Quantidade = grupo.First().Quantidade;
                                itemAdicional.Adicionais = new Lista<ItemMesaContaAdicionalDto>();
                                
                                var impressao =
                                    CriarImpresso(new List<ItemMesaContaViewModel> {itemAdicional},
                                        pedidoParaEntregaPeloDelivery, false, dataHoraEntregaRetirada, ambiente, impressoraAdicional.Descricao);

                                if (DadosSistema.ConfiguracaoDto.Saida.UtilizarFonteMaiorImprimirPedidoNoAmbienteDeProducao.Valor)
                                {
                                    _impressoraNaoFiscalService.ImprimirComDestaque(impressao, impressoraAdicional.Caminho,
                                        impressoraAdicional.AvancoPapel);
                                }
                                else
                                {
                                    _impressoraNaoFiscalService.Imprimir(impressao, impressoraAdicional.Caminho, impressoraAdicional.AvancoPapel);
                                }
                            }
                            catch (Exception e)
                            {
                                HelperException.ShowLastException(e,
                                    $" Impressora: {impressoraAdicional.Descricao}");
                            }
                        }
                    }
                }
                else
                {
                    // Used only when production printing is off (see the comment above the if).
                    foreach (var item in itensNaoImpressos)
                    {
                        item.SetarImpresso();
                    }
                }
                
            }, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Builds tickets in the same three passes as Imprimir, but with the reprint header turned
        /// on. The delivery flag is taken from PainelInformarMesaConta instead of being passed in.
        /// After a successful print, the marked items are unmarked.
        /// </summary>
        private Task Reimprimir()
        {
            // A deferred query, so it is evaluated again each time it is enumerated and reflects
            // the current marks at that moment.
            var itens = ListaItemMesaConta.Itens.Where(x => x.Selecionado);
            
            var dataHoraEntregaRetirada = _seletorDireito.Get<PainelEntregaRetirada>().DataHoraEntregaRetirada;

            return Task.Factory.StartNew(
                () =>
                {
                    var itensNaoImpressos = itens.Where(x => x.Impressora.IsNotNull()).ToListEmptyWhenNull();
                    var itensProdutosNaoImpressos = ListaItemMesaConta.Itens.Where(x => x.ImpressoraProduto.IsNotNull()).ToListEmptyWhenNull();
                    var itensAdicionaisNaoImpressos = ListaItemMesaConta.Itens.Where(x => !x.Impresso && x.Adicionais.Itens.Any(y => !string.IsNullOrEmpty(y.ImpressoraCaminho))).ToListEmptyWhenNull();
                    var ambientesProducaoUtilizados = itens.Select(x => x.Impressora?.Descricao)
                        .Concat(itensProdutosNaoImpressos.Select(x => x.ImpressoraProduto.Descricao))
                        .Concat(itensAdicionaisNaoImpressos.SelectMany(x => x.Adicionais.Itens.Where(y => !string.IsNullOrEmpty(y.ImpressoraCaminho)).Select(y => y.ImpressoraDescricao)))
                        .ToListEmptyWhenNull();

                    var contador = 0;

                    foreach (var grupo in itensNaoImpressos.Where(i =>
                        !string.IsNullOrEmpty(i.Impressora.Caminho)).GroupBy(x => x.Impressora.Id))
                    {
                        contador++;
                        var impressoraAmbienteDestino = grupo.First().Impressora;
                        try
                        {
                            var ambiente = $"{contador}/{ambientesProducaoUtilizados.Distinct().Count()} - {string.Join(",", ambientesProducaoUtilizados.Distinct())}";
                            // Passing true as the reprint flag adds the "*** REIMPRESSAO ***" line
                            // at the top of the header.
                            var impressao = CriarImpresso(grupo.Select(x => x).ToList(), _seletorDireito.Get<PainelInformarMesaConta>()?.IsDelivery == true, true,
                                dataHoraEntregaRetirada, ambiente, impressoraAmbienteDestino.Descricao);
                            if (DadosSistema.ConfiguracaoDto.Saida.UtilizarFonteMaiorImprimirPedidoNoAmbienteDeProducao.Valor)
                            {
                                _impressoraNaoFiscalService.ImprimirComDestaque(impressao, impressoraAmbienteDestino.Caminho,
                                    impressoraAmbienteDestino.AvancoPapel);
                            }
                            else
                            {
                                _impressoraNaoFiscalService.Imprimir(impressao,
                                    impressoraAmbienteDestino.Caminho,
                                    impressoraAmbienteDestino.AvancoPapel);
                            }

                            foreach (var item in itens)
                            {
                                item.Selecionado = false;
                            }
                        }
                        catch (Exception e)
                        {
                            HelperException.ShowLastException(e,
                                $" Impressora: {impressoraAmbienteDestino.Descricao}");
                        }
                    }

                    foreach (var grupo in itensProdutosNaoImpressos.GroupBy(x => x.ImpressoraProduto.Id))
                    {
                        contador++;

                        var impressoraProduto = grupo.First().ImpressoraProduto;
                        var impressora = grupo.First().Impressora;

                        // Here the skip compares the printer descriptions rather than the Ids used
                        // in Imprimir.
                        if (impressora.IsNotNull() &&
                            (impressora.Descricao.Equals(impressoraProduto.Descricao)))
                        {
                            continue;
                        }

                        try
                        {
                            var ambiente = $"{contador}/{ambientesProducaoUtilizados.Distinct().Count()} - {string.Join(",", ambientesProducaoUtilizados.Distinct())}";
                            var impressao = CriarImpresso(grupo.Select(x => x).ToList(), _seletorDireito.Get<PainelInformarMesaConta>()?.IsDelivery == true, true,
                                dataHoraEntregaRetirada, ambiente, impressoraProduto.Descricao);
                            if (DadosSistema.ConfiguracaoDto.Saida.UtilizarFonteMaiorImprimirPedidoNoAmbienteDeProducao.Valor)
                            {
                                _impressoraNaoFiscalService.ImprimirComDestaque(impressao, impressoraProduto.Caminho,
                                    impressoraProduto.AvancoPapel);
                            }
                            else
                            {
                                _impressoraNaoFiscalService.Imprimir(impressao,
                                    impressoraProduto.Caminho,
                                    impressoraProduto.AvancoPapel);
                            }
                            
                            foreach (var item in itens)
                            {
                                item.Selecionado = false;
                            }
                        }
                        catch (Exception e)
                        {
                            HelperException.ShowLastException(e,
                                $" Impressora: {impressoraProduto.Descricao}");
                        }
                    }

                    foreach (var item in itensAdicionaisNaoImpressos)
                    {
                        foreach (var grupo in item.Adicionais.Itens.Where(i =>
                            !string.IsNullOrEmpty(i.ImpressoraCaminho)).GroupBy(x => x.ImpressoraReferencia))
                        {
                            contador++;
                            var impressoraAdicional = _impressoraRepositoryRead.GetById(grupo.First().ImpressoraReferencia.TryParseReferencia());
                            try
                            {
                                var ambiente = $"{contador}/{ambientesProducaoUtilizados.Distinct().Count()} - {string.Join(",", ambientesProducaoUtilizados.Distinct())}";
                                var itemAdicional = Clone.ObjectGraph(item);
                                itemAdicional.Descricao = grupo.First().DescricaoTela;
                                itemAdicional.Quantidade = grupo.First().Quantidade;
                                itemAdicional.Adicionais = new Lista<ItemMesaContaAdicionalDto>();

                                var impressao =
                                    CriarImpresso(new List<ItemMesaContaViewModel> { itemAdicional },
                                        _seletorDireito.Get<PainelInformarMesaConta>()?.IsDelivery == true, true, dataHoraEntregaRetirada, ambiente, impressoraAdicional.Descricao);

                                if (DadosSistema.ConfiguracaoDto.Saida.UtilizarFonteMaiorImprimirPedidoNoAmbienteDeProducao.Valor)
                                {
                                    _impressoraNaoFiscalService.ImprimirComDestaque(impressao, impressoraAdicional.Caminho,
                                        impressoraAdicional.AvancoPapel);
                                }
                                else
                                {
                                    _impressoraNaoFiscalService.Imprimir(impressao, impressoraAdicional.Caminho, impressoraAdicional.AvancoPapel);
                                }
                            }
                            catch (Exception e)
                            {
                                HelperException.ShowLastException(e,
                                    $" Impressora: {impressoraAdicional.Descricao}");
                            }
                        }
                    }
                }, CancellationToken.None, TaskCreationOptions.None,
                TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// The width is 42 columns on an 80 mm roll and 32 otherwise. Sections are added in this
        /// order: cancel and delivery banners, an optional production-printer banner, the header,
        /// the customer, the column titles, then for each item a cancel mark, its lines, removed
        /// components, observations, add-ons, waiter, a second cancel mark and a separator. The
        /// footer follows, and the cancel and delivery banners are repeated at the end. itens must
        /// contain at least one item, because the table number is read from the first one.
        /// </summary>
        private IEnumerable<string> CriarImpresso(IEnumerable<ItemMesaContaViewModel> itens, bool pedidoParaEntregaPeloDelivery, bool reimpressao, DateTime dataHoraEntregaRetirada, string ambientesProducaoUtilizados, string ambienteProducao)
        {
            var tamanhoBobina = DadosSistema.TamanhoBobina == TamanhoBobina.Bobina80Mm ? 42 : 32;
            var impresso = new List<string>();
            var numeroMesa = itens.FirstOrDefault().NumeroMesa;
            var tipoRestaurante = DadosSistema.TipoRestaurante.ToUpper();

            AdicionarInformacaoCancelamentoImpressoPedido(itens, tamanhoBobina, impresso);
            AdicionarInformacaoDeliveryImpressoPedido(pedidoParaEntregaPeloDelivery, tamanhoBobina, impresso, dataHoraEntregaRetirada);

            if (DadosSistema.ConfiguracaoDto.Saida.ImprimirDescricaoAmbienteImpressoAmbienteDeProducao.Valor)
            {
                AdicionarInformacaoAmbienteProducao(ambientesProducaoUtilizados, ambienteProducao, tamanhoBobina, impresso);
            }
            
            AdicionarCabecalhoImpressoPedido(itens, impresso, numeroMesa, tipoRestaurante, tamanhoBobina, pedidoParaEntregaPeloDelivery, reimpressao);
            AdicionarConsumidorImpressoConferencia(tamanhoBobina,
                itens.FirstOrDefault(item => item.PessoaRestaurante.IsNotNull())?.PessoaRestaurante, impresso);
            AdicionarTituloItensImpressoPedido(tamanhoBobina, impresso);

            foreach (var item in itens)
            {
                AdicionarInformacaoItemCanceladoImpressoPedido(tamanhoBobina, impresso, item);
                AdicionarInformacaoItemImpressoPedido(tamanhoBobina, impresso, item);
                AdicionarInformacaoComponentesRemovidos(impresso, item);
                AdicionarObservacoesImpressoPedido(impresso, item);
                AdicionarAdicionaisImpressoPedido(impresso, item);

                // GarcomNenhum stands for "no waiter", so the waiter line is printed only for a
                // real waiter, with accents removed.
                if (item.Garcom.IsNot<GarcomNenhum>())
                {
                    impresso.Add($"GARCOM: {item.Garcom.Nome.RemoverAcentos()}");
                }

                AdicionarInformacaoItemCanceladoImpressoPedido(tamanhoBobina, impresso, item);
                impresso.Add("".PadRight(tamanhoBobina, '-'));
            }

            AdicionarRodapeImpressoPedido(itens, tamanhoBobina, impresso);
            AdicionarInformacaoCancelamentoImpressoPedido(itens, tamanhoBobina, impresso);
            AdicionarInformacaoDeliveryImpressoPedido(pedidoParaEntregaPeloDelivery, tamanhoBobina, impresso, dataHoraEntregaRetirada);
            
            return impresso;
        }

        private static void AdicionarConsumidorImpressoConferencia(int caracteres, PessoaRestaurante pessoa, ICollection<string> impresso)
        {
            if (pessoa.IsNull() || !string.IsNullOrEmpty(pessoa.Nome))
            {
                return;
            }
            
            impresso.Add("CONSUMIDOR");
            impresso.Add(pessoa.Nome.RemoverAcentos());
            if (!string.IsNullOrEmpty(pessoa.Cpf)) impresso.Add(pessoa.Cpf);
            if (!string.IsNullOrEmpty(pessoa.Celular)) impresso.Add(pessoa.Celular);
            impresso.Add("".PadRight(caracteres, '-'));
        }

        /// <summary>
        /// When any item in the ticket is an unprinted cancellation, the sum includes every
        /// quantity; otherwise cancelled items are left out. For example, 2 plus a newly cancelled
        /// 1 gives 3, but gives 2 if that cancellation was already printed. The footer then adds
        /// the current time and a separator.
        /// </summary>
        private static void AdicionarRodapeImpressoPedido(IEnumerable<ItemMesaContaViewModel> itens, int caracteres, ICollection<string> linhas)
        {
            linhas.Add(itens.Any(item => !item.Impresso && item.Cancelado)
                ? $"Soma da qtde de itens: {itens.Sum(x => x.Quantidade)}"
                : $"Soma da qtde de itens: {itens.Where(x => !x.Cancelado).Sum(x => x.Quantidade)}");

            linhas.Add(DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"));
            linhas.Add("".PadRight(caracteres, '-'));
        }

        private static void AdicionarObservacoesImpressoPedido(List<string> linhas, ItemMesaContaViewModel item)
        {
            // One line per observation, prefixed with "-- " and with accents removed.
            linhas.AddRange(item.Observacoes.Itens.Select(observacaoItem => $"-- {observacaoItem.RemoverAcentos()}"));
        }

        private static void AdicionarAdicionaisImpressoPedido(List<string> linhas, ItemMesaContaViewModel item)
        {
            // The quantity uses the 0.### format, so trailing zeros are dropped: 2.000 prints as 2
            // and 0.250 with two decimals, with the current culture's decimal separator.
            linhas.AddRange(item.Adicionais.Itens.Select(adicional => $"+ {adicional.Quantidade:0.###}x {adicional.DescricaoTela}"));
        }
        
        private static void AdicionarInformacaoComponentesRemovidos(List<string> linhas, ItemMesaContaViewModel item)
        {
            if (item.ComponentesRemovidos.IsNotNull())
            {
                // A null ComponentesRemovidos adds nothing. Otherwise each component becomes an
                // upper-case "SEM ..." line.
                linhas.AddRange(item.ComponentesRemovidos.Itens.Select(dto => $"Sem {dto.ProdutoDescricao}".ToUpper()));
            }
        }
        
        /// <summary>
        /// The description, with the internal code in front when configured, is split into pieces
        /// of width minus 5 characters. The first piece is padded to that size and the quantity is
        /// right-aligned in the last 5 columns. Later pieces are only trimmed at the start. At 32
        /// columns that gives 27 characters of text followed by "    2".
        /// </summary>
        private static void AdicionarInformacaoItemImpressoPedido(int caracteres, ICollection<string> linhas, ItemMesaContaViewModel item)
        {
            var quantidade = $"{item.Quantidade:0.###}";
            var textoQuebrado = (DadosSistema.ConfiguracaoDto.Saida.ImprimirCodigoItemImpressoAmbienteDeProducao.Valor
                ? $"{item.ProdutoEmpresa.ProdutoServico.CodigoInterno} - {item.Descricao}"
                : $"{item.Descricao}").SplitInParts(caracteres - 5).ToListEmptyWhenNull();

            for (var i = 0; i < textoQuebrado.Count; i++)
            {
                linhas.Add(i == 0
                    ? $"{MarcadorNegrito}{textoQuebrado[i].PadRight(caracteres - 5)}{quantidade.PadLeft(5)}"
                    : $"{MarcadorNegrito}{textoQuebrado[i].TrimStart()}");
            }
        }

        private static void AdicionarInformacaoItemCanceladoImpressoPedido(int caracteres, ICollection<string> linhas, ItemMesaContaViewModel item)
        {
            // Not-cancelled items get no banner. CriarImpresso calls this before and after an
            // item's lines, so a cancelled item ends up framed by two banners.
            if(!item.Cancelado)
            {
                return;
            }

            // 11 is the length of " CANCELADO ". At 42 columns, (42-11)/2 = 15 '#' go on each
            // side, giving a 41-character line; at 32 columns, 10 on each side give 31.
            const int numeroCaracteres = 11;
            var preenchimentoInicioPadLeft = "".PadLeft((caracteres - numeroCaracteres) / 2, '#');
            var preenchimentoFimPadRight = "".PadRight((caracteres - numeroCaracteres) / 2, '#');

            linhas.Add($"{MarcadorNegrito}{preenchimentoInicioPadLeft} CANCELADO {preenchimentoFimPadRight}");
        }

        private static void AdicionarTituloItensImpressoPedido(int caracteres, ICollection<string> linhas)
        {
            // The label is padded to the width minus the length of "QTD", so "QTD" ends exactly at
            // the last column, above the quantities.
            var strDescricaoItem = DadosSistema.ConfiguracaoDto.Saida.ImprimirCodigoItemImpressoAmbienteDeProducao.Valor ? "CODIGO - DESCRICAO".PadRight(caracteres - "QTD".Length, ' ') : "DESCRICAO".PadRight(caracteres - "QTD".Length, ' ');
            linhas.Add($"{strDescricaoItem}{"QTD"}");
            linhas.Add("".PadRight(caracteres, '-'));
        }

        /// <summary>
        /// Adds the reprint mark when asked, then the number taken from the first item. The table
        /// number is printed as ENTREGA for delivery, or as MESA only in Mesa mode with a number
        /// above zero. A PESSOA line is added only when the first item has a person with a name.
        /// </summary>
        private static void AdicionarCabecalhoImpressoPedido(IEnumerable<ItemMesaContaViewModel> itens, ICollection<string> linhas, int numeroMesa, string tipoRestaurante, int caracteres, bool pedidoParaEntregaPeloDelivery, bool reimpressao)
        {
            if (reimpressao)
            {
                linhas.Add("*** REIMPRESSAO ***");
            }
            linhas.Add($"IMPRESSO {tipoRestaurante}: {itens.FirstOrDefault().NumeroMesaConta}");

            if (pedidoParaEntregaPeloDelivery)
            {
                linhas.Add($"ENTREGA: {numeroMesa}");
            }
            else if (DadosSistema.TipoMesaConta == TipoMesaContaCliente.Mesa && numeroMesa > 0)
            {
                linhas.Add($"MESA: {numeroMesa}");
            }

            var item = itens.FirstOrDefault();
            if (item.IsNotNull() && item.PessoaRestaurante.IsNotNull() && !string.IsNullOrEmpty(item.PessoaRestaurante.Nome))
            {
                linhas.Add($"PESSOA: {item.PessoaRestaurante.Nome}");
            }

            linhas.Add("".PadRight(caracteres, '-'));
        }

        /// <summary>
        /// Centres the printer description between dashes. With 42 columns and "BAR", the padding
        /// is 39, giving 19 dashes on the left and 18 on the right, so 19+1+3+1+18 = 42. Below that
        /// comes the numbered list of all printers, such as "1/2 - KITCHEN,BAR".
        /// </summary>
        private static void AdicionarInformacaoAmbienteProducao(string ambientesToText, string ambiente, int caracteres, ICollection<string> linhas)
        {
            var preenchimento = caracteres - ambiente.Length;
            var preenchimentoInicioPadLeft = "".PadLeft((preenchimento - 1) / 2, '-');
            var preenchimentoFimPadRight = "".PadRight((preenchimento - 2) / 2, '-');

            linhas.Add("".PadRight(caracteres, '-'));
            linhas.Add($"{preenchimentoInicioPadLeft} {ambiente.ToUpper()} {preenchimentoFimPadRight}");
            linhas.Add("".PadRight(caracteres, '-'));

            linhas.Add($"{ambientesToText.ToUpper()}");
            linhas.Add("".PadRight(caracteres, '-'));
        }

        private static void AdicionarInformacaoCancelamentoImpressoPedido(IEnumerable<ItemMesaContaViewModel> itens, int caracteres, ICollection<string> linhas)
        {
            // The banner is added only when every item in the ticket is an unprinted cancellation,
            // so a ticket that mixes new and cancelled items gets no CANCELAMENTO block.
            if(!itens.All(item => !item.Impresso && item.Cancelado))
            {
                return;
            }

            // 14 is the length of " CANCELAMENTO ". At 42 columns this gives 14 '#' on each side,
            // filling the full 42.
            const int numeroCaracteres = 14;
            var preenchimentoInicioPadLeft = "".PadLeft((caracteres - numeroCaracteres) / 2, '#');
            var preenchimentoFimPadRight = "".PadRight((caracteres - numeroCaracteres) / 2, '#');

            linhas.Add("".PadRight(caracteres, '#'));
            linhas.Add($"{preenchimentoInicioPadLeft} CANCELAMENTO {preenchimentoFimPadRight}");
            linhas.Add("".PadRight(caracteres, '#'));
        }

        private static void AdicionarInformacaoDeliveryImpressoPedido(bool delivery, int caracteres, ICollection<string> linhas, DateTime dataHoraEntregaRetirada)
        {
            if (!delivery)
            {
                return;
            }

            linhas.Add("".PadRight(caracteres, '#'));
            // A date in the future marks a scheduled delivery and prints the date under the title.
            // Any other date prints the plain delivery title.
            if (dataHoraEntregaRetirada > DateTime.Now)
            {
                // 20 is the length of " ENTREGA PROGRAMADA " and also of the date line "
                // dd/MM/yyyy HH:mm  ". At 42 columns each side gets 11 '#', filling the full 42.
                const int numeroCaracteres = 20;
                var preenchimentoInicioPadLeft = "".PadLeft((caracteres - numeroCaracteres) / 2, '#');
                var preenchimentoFimPadRight = "".PadRight((caracteres - numeroCaracteres) / 2, '#');

                linhas.Add($"{preenchimentoInicioPadLeft} ENTREGA PROGRAMADA {preenchimentoFimPadRight}");
                linhas.Add($"{preenchimentoInicioPadLeft}  {dataHoraEntregaRetirada:dd/MM/yyyy HH:mm}  {preenchimentoFimPadRight}");
            }
            else
            {
                // " DELIVERY - ENTREGA " is also 20 characters long, so the padding matches the
                // scheduled case.
                const int numeroCaracteres = 20;
                var preenchimentoInicioPadLeft = "".PadLeft((caracteres - numeroCaracteres) / 2, '#');
                var preenchimentoFimPadRight = "".PadRight((caracteres - numeroCaracteres) / 2, '#');

                linhas.Add($"{preenchimentoInicioPadLeft} DELIVERY - ENTREGA {preenchimentoFimPadRight}");
            }

            linhas.Add("".PadRight(caracteres, '#'));
        }

        /// <summary>
        /// Cancelled items are left out, and lines with the same description, add-ons text and
        /// observation text are merged with their quantities and totals added up. For example, two
        /// identical 1x lines become one 2x line. The customer comes from the first item that has a
        /// person, and the report layout follows the roll width. Errors are shown, and the loader
        /// is always hidden.
        /// </summary>
        private void ImprimirDemonstrativoConsumo(IEnumerable<ItemMesaContaViewModel> itens)
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Imprimindo...");

                var itensPedido = itens
                    .Where(x => !x.Cancelado)
                    .GroupBy(x => new
                    {
                        Descricao = x.Descricao,
                        AdicionaisToString = x.AdicionaisToString,
                        ObservacaoToString = x.ObservacaoToString
                    })
                    .Select(g => new ItemDemonstrativoConsumo
                    {
                        Descricao = g.Key.Descricao,
                        Quantidade = g.Sum(e => e.Quantidade),
                        Total = g.Sum(e => e.Total),
                        AdicionaisToString = g.Key.AdicionaisToString,
                        ObservacaoToString = g.Key.ObservacaoToString
                    })
                    .ToList();

                var itemConsumidor = itens.FirstOrDefault(x => x.PessoaRestaurante.IsNotNull());

                var empresaLogada = DadosSistema.EmpresaLogada;

                var demonstrativoConsumo = new DemonstrativoConsumo
                {
                    NomeEmitente = empresaLogada.Fantasia,
                    TelefoneEmitente = $"Telefone: {empresaLogada.Telefone}",
                    CnpjEmitente = $"CPF/CNPJ: {empresaLogada.CpfCnpjFormatado}",
                    EnderecoEmitente = empresaLogada.EnderecoToText,
                    Numero = _seletorDireito.Get<PainelInformarMesaConta>().Numero,
                    NumeroMesa = _seletorDireito.Get<PainelIndicarMesa>().NumeroMesa,
                    Nome = itemConsumidor?.PessoaRestaurante?.Nome ?? string.Empty,
                    Celular = itemConsumidor?.PessoaRestaurante?.Celular ?? string.Empty,
                    Cpf = itemConsumidor?.PessoaRestaurante?.Cpf ?? string.Empty,
                    Itens = itensPedido
                };

                IRelatorio relatorioDemonstrativoConsumo = DadosSistema.TamanhoBobina == TamanhoBobina.Bobina80Mm ?
                    (IRelatorio) new RelatorioDemonstrativoDeConsumo79Mm80Mm(demonstrativoConsumo, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.RollPaper) :
                    new RelatorioDemonstrativoDeConsumo56Mm57Mm58Mm(demonstrativoConsumo, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.RollPaper);
                _impressoraNaoFiscalService.Imprimir(relatorioDemonstrativoConsumo);
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }

        }

        /// <summary>
        /// Empties the list and resets the waiter, table, person, number and delivery-date panels,
        /// so the next order starts with no leftover values.
        /// </summary>
        public void Limpar()
        {
            ListaItemMesaConta.Limpar();
            _seletorDireito.Get<PainelGarcom>().Limpar();
            _seletorDireito.Get<PainelIndicarMesa>().Limpar();
            _seletorDireito.Get<PainelPessoa>().Limpar();
            _seletorDireito.Get<PainelInformarMesaConta>().Limpar();
            _seletorDireito.Get<PainelEntregaRetirada>().Limpar();
        }

        private async Task AlterarGarcom()
        {
            await Task.Factory.StartNew(
                () => ThreadPrincipal.Executar(() =>
                {
                    // The current waiter's name is read before switching panels and then stored on
                    // PainelGarcom as GarcomAnterior, so that panel can tell what was there before
                    // the change.
                    var garcomAnterior = _seletorDireito.Get<PainelGarcom>().Garcons.ItemSelecionado.Nome;
                    _seletorDireito.Selecionar<PainelGarcom>();
                    _seletorDireito.Get<PainelGarcom>().GarcomAnterior = garcomAnterior;
                }));
        }
        
        private async Task AlterarDataHoraEntregaRetirada()
        {
            await Task.Factory.StartNew(
                () => ThreadPrincipal.Executar(() =>
                {
                    _seletorDireito.Selecionar<PainelEntregaRetirada>();
                }));
        }

        /// <summary>
        /// An item with a non-blank Id has already been saved, so cancelling it needs an
        /// authorization; a null authorization stops the cancel. New items are cancelled without
        /// one, and a null user name is passed to Cancelar.
        /// </summary>
        private async Task CancelarItemMesaConta(ItemMesaContaViewModel item)
        {
            AutorizacaoDto autorizacao = null;
            
            if (!string.IsNullOrWhiteSpace(item.Id))
            {
                autorizacao = _sessaoService.VerificarPermissao<Restaurante, PermitirCancelarItemMesaConta>();
                if (autorizacao.IsNull())
                {
                    return;
                }    
            }
            
            try
            {
                await Task.Factory.StartNew(
                    () => ThreadPrincipal.Executar(
                        () =>
                        {
                            item.Cancelar(ListaItemMesaConta, autorizacao?.NomeUsuario);
                            // Cancelling does not remove the item from the list, so the count is
                            // recomputed here to leave the cancelled item out.
                            AtualizarNumeroItens();
                        }
                    ));
            }
            catch (Exception exception)
            {
                DialogoFactory.MostrarDialogoConfirma(
                    $"Falha ao cancelar item{Environment.NewLine}{exception.Message}");
            }
        }

        /// <summary>
        /// When ListaItemMesaConta.Numero is zero or less, the current time is shown. Otherwise the
        /// earliest DataHora among the items is used.
        /// </summary>
        public string DescricaoDataHoraAbertura
        {
            get
            {
                if (ListaItemMesaConta.Numero <= 0)
                    return $"Aberta em {DateTime.Now:dd/MM/yyyy HH:mm}".ToUpper();

                return
                    $"Aberta em {ListaItemMesaConta.Itens.Min(x => x.DataHora):dd/MM/yyyy HH:mm}".ToUpper();
            }
        }

        public string DescricaoNumeroMesaConta
        {
            get
            {
                return
                    $"{DadosSistema.TipoRestaurante.ToUpper()} NÚMERO: {_seletorDireito.Get<PainelInformarMesaConta>().Numero}";
            }
        }

        public string Garcom
        {
            get { return $"Garçom: {_seletorDireito.Get<PainelGarcom>().Garcons.ItemSelecionado.Nome}"; }
        }

        public string DataHoraEntregaRetirada
        {
            get { return $"Entrega: {_seletorDireito.Get<PainelEntregaRetirada>().DataHoraEntregaRetirada:dd/MM/yyyy HH:mm}"; }
        }
        
        public Visibility IsDeliveryVisibility
        {
            get
            {
                if (!_seletorDireito.Get<PainelInformarMesaConta>().IsDelivery)
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }
        
        /// <summary>
        /// Returns null unless the person panel reports that a price table was indicated, in which
        /// case it shows that table's description.
        /// </summary>
        public string TabelaPreco =>
            _seletorDireito.Get<PainelPessoa>().TabelaPrecoIndicada != true
                ? null
                : $"Tabela preço: {_seletorDireito.Get<PainelPessoa>().Pessoa.TabelaPrecoDescricao}";

        /// <summary>
        /// The caller supplies the weight, so the scale is not read and tare is not applied. Menu
        /// details such as printers, add-ons and observations are not passed to this item.
        /// </summary>
        public void AdicionarItemPesavel(ProdutoServicoEmpresa produtoServicoEmpresa, decimal quantidade)
        {
            try
            {
                if (quantidade == decimal.Zero)
                {
                    throw new Exception("Peso inválido");
                }
                
                var garcom = _seletorDireito.Get<PainelGarcom>().Garcons.ItemSelecionado;
                var pessoaRestaurante = _seletorDireito.Get<PainelPessoa>().Pessoa;
                var numeroMesa = _seletorDireito.Get<PainelIndicarMesa>().NumeroMesa;

                ThreadPrincipal.Executar(() =>
                {
                    ListaItemMesaConta.Adicionar(new ItemMesaContaNaoConfirmadoViewModel(
                        produtoServicoEmpresa, garcom, pessoaRestaurante,
                        _seletorDireito.Get<PainelInformarMesaConta>().Numero,
                        AlterouQuantidade, numeroMesa, DadosSistema.ObterDepartamentoVenda().DepartamentoVendaReferencia, quantidade));
                });
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
            }
        }

        /// <summary>
        /// Non-saleable products are rejected with a message. The quantity comes from
        /// ObterQuantidade with no menu quantity, so a non-weighable product is added with 1.
        /// Because this method is async void, the caller cannot await it.
        /// </summary>
        public async void AdicionarItem(ProdutoServicoEmpresa produtoServicoEmpresa)
        {
            if(!produtoServicoEmpresa.Vendavel)
            {
                DialogoFactory.MostrarDialogoConfirma("Selecione um produto 'Vendável'!");
                return;
            }
            
            await ObterQuantidade(produtoServicoEmpresa)
                .ContinueWith(task =>
                {
                    if (task.IsFaulted)
                    {
                        HelperException.ShowLastException(task.Exception);
                        return;
                    }

                    try
                    {
                        if (task.Result == decimal.Zero)
                        {
                            throw new Exception("Peso inválido");
                        }
                        
                        var garcom = _seletorDireito.Get<PainelGarcom>().Garcons.ItemSelecionado;
                        var pessoaRestaurante = _seletorDireito.Get<PainelPessoa>().Pessoa;
                        var numeroMesa = _seletorDireito.Get<PainelIndicarMesa>().NumeroMesa;

                        ThreadPrincipal.Executar(() =>
                        {
                            ListaItemMesaConta.Adicionar(new ItemMesaContaNaoConfirmadoViewModel(
                                produtoServicoEmpresa, garcom, pessoaRestaurante,
                                _seletorDireito.Get<PainelInformarMesaConta>().Numero,
                                AlterouQuantidade, numeroMesa, DadosSistema.ObterDepartamentoVenda().DepartamentoVendaReferencia, task.Result));
                        });
                    }
                    catch (Exception e)
                    {
                        HelperException.ShowLastException(e);
                    }
                });
        }

        /// <summary>
        /// An empty input returns at once and leaves the current list as it is. Otherwise the list
        /// is cleared and products, printers (the union of both printer reference kinds) and
        /// waiters are each loaded in one batch before the items are rebuilt as confirmed items.
        /// ObjectId.Parse throws on a malformed reference.
        /// </summary>
        public async Task AdicionarItens(IEnumerable<ItemMesaContaDto> itens)
        {
            if (!itens.Any())
            {
                return;
            }

            ListaItemMesaConta.Limpar();
            
            var produtosEmpresa = await _produtoServicoEmpresaRepositoryRead.AggregateIn(itens.Select(x => ObjectId.Parse(x.ProdutoServicoEmpresaReferencia)));

            var impressorasEmpresaReferencia = itens.Where(x => !string.IsNullOrEmpty(x.ImpressoraReferencia)).Select(x => ObjectId.Parse(x.ImpressoraReferencia)).ToListEmptyWhenNull();
            var impressorasProdutoReferencia = itens.Where(x => !string.IsNullOrEmpty(x.ImpressoraProdutoReferencia)).Select(x => ObjectId.Parse(x.ImpressoraProdutoReferencia)).ToListEmptyWhenNull();
            var impressorasReferenciaIds = impressorasEmpresaReferencia.Union(impressorasProdutoReferencia);

            var impressoras = _impressoraRepositoryRead.GetIn<ObjectId>(x => x.Id, impressorasReferenciaIds);
            
            var garconsReferenciaIds = itens.Where(x => !string.IsNullOrEmpty(x.GarcomReferencia)).Select(x => ObjectId.Parse(x.GarcomReferencia)).ToListEmptyWhenNull();
            var garcons = _pessoaRepositoryRead.GetIn<ObjectId>(x => x.Id, garconsReferenciaIds);

            ItemMesaContaViewModel PadronizarItensComandaComDadosDaTela(ItemMesaContaDto item)
            {
                var produtoEmpresa = produtosEmpresa.FirstOrDefault(x => x.Id.Equals(ObjectId.Parse(item.ProdutoServicoEmpresaReferencia)));
                var impressora = impressoras.FirstOrDefault(x => x.Id.ToString().Equals(item.ImpressoraReferencia));
                var impressoraProduto = impressoras.FirstOrDefault(x => x.Id.ToString().Equals(item.ImpressoraProdutoReferencia));
                var garcom = garcons.FirstOrDefault(x => x.Id.ToString().Equals(item.GarcomReferencia));
                // A missing waiter becomes GarcomNenhum, so tickets leave out the waiter line for
                // that item.
                var garcomAux = garcom.IsNull() ? (Garcom) new GarcomNenhum() : new Garcom(garcom);

                var pessoaRestaurante = new PessoaRestaurante(item.PessoaId, item.PessoaNome, item.PessoaCpf,
                    item.PessoaCelular, item.PessoaTabelaPrecoReferencia, item.PessoaTabelaPrecoDescricao);

                return new ItemMesaContaConfirmadoViewModel(item.ValorUnitario, produtoEmpresa, impressora, impressoraProduto,
                    item.NumeroMesaConta, item.NumeroMesa, item.Impresso, garcomAux,
                    pessoaRestaurante, item.NumeroMesaContaOrigem, item.DataHora, item.Descricao, item.Quantidade,
                    item.Observacoes, item.Cancelado, item.Id, item.GeradoItemPedido, item.Adicionais, item.ComponentesRemovidos, item.DepartamentoReferencia, item.ItemBase, item.NomeUsuarioAutorizouCancelamento, item.ResumoPedido);
            }

            ListaItemMesaConta.Adicionar(itens.Select(PadronizarItensComandaComDadosDaTela));
            AtualizarNumeroItens();
            AtualizarDescricaoBotaoFinalizar();
        }

        /// <summary>
        /// Items from the current order are rebuilt as confirmed, while the replicated items are
        /// rebuilt as unconfirmed, so only the replicated items are treated as new by the command
        /// checks and by observation edits. Returns without clearing only when both inputs are
        /// empty.
        /// </summary>
        public async Task AdicionarItensReplicandoUltimoPedido(IEnumerable<ItemMesaContaDto> itensComandaAtual, IEnumerable<ItemMesaContaDto> itensNovaComanda)
        {
            if (!itensComandaAtual.Any() && !itensNovaComanda.Any())
            {
                return;
            }

            ListaItemMesaConta.Limpar();
            
            var itens = itensComandaAtual.Concat(itensNovaComanda).ToList();
            
            // The lookups cover both sets of items together, so each product, printer and waiter
            // is fetched only once.
            var produtosEmpresa = await _produtoServicoEmpresaRepositoryRead.AggregateIn(itens.Select(x => ObjectId.Parse(x.ProdutoServicoEmpresaReferencia)));

            var impressorasEmpresaReferencia = itens.Where(x => !string.IsNullOrEmpty(x.ImpressoraReferencia)).Select(x => ObjectId.Parse(x.ImpressoraReferencia)).ToListEmptyWhenNull();
            var impressorasProdutoReferencia = itens.Where(x => !string.IsNullOrEmpty(x.ImpressoraProdutoReferencia)).Select(x => ObjectId.Parse(x.ImpressoraProdutoReferencia)).ToListEmptyWhenNull();
            var impressorasReferenciaIds = impressorasEmpresaReferencia.Union(impressorasProdutoReferencia);

            var impressoras = _impressoraRepositoryRead.GetIn<ObjectId>(x => x.Id, impressorasReferenciaIds);
            
            var garconsReferenciaIds = itens.Where(x => !string.IsNullOrEmpty(x.GarcomReferencia)).Select(x => ObjectId.Parse(x.GarcomReferencia)).ToListEmptyWhenNull();
            var garcons = _pessoaRepositoryRead.GetIn<ObjectId>(x => x.Id, garconsReferenciaIds);

            ListaItemMesaConta.Adicionar(itensComandaAtual.Select(item => CriarItemMesaConta(item, produtosEmpresa, impressoras, garcons, true)));
            ListaItemMesaConta.Adicionar(itensNovaComanda.Select(item => CriarItemMesaConta(item, produtosEmpresa, impressoras, garcons, false)));
            AtualizarNumeroItens();
            AtualizarDescricaoBotaoFinalizar();
        }

        /// <summary>
        /// Uses the same lookups as the local function in AdicionarItens. A missing product or
        /// printer is passed on as null. The confirmado flag chooses between the confirmed and
        /// unconfirmed item types, which take the same arguments.
        /// </summary>
        private ItemMesaContaViewModel CriarItemMesaConta(ItemMesaContaDto item, IEnumerable<ProdutoServicoEmpresa> produtosEmpresa, IEnumerable<Impressora> impressoras, IEnumerable<Pessoa> garcons, bool confirmado)
        {
            var produtoEmpresa = produtosEmpresa.FirstOrDefault(x => x.Id.Equals(ObjectId.Parse(item.ProdutoServicoEmpresaReferencia)));
            var impressora = impressoras.FirstOrDefault(x => x.Id.ToString().Equals(item.ImpressoraReferencia));
            var impressoraProduto = impressoras.FirstOrDefault(x => x.Id.ToString().Equals(item.ImpressoraProdutoReferencia));
            var garcom = garcons.FirstOrDefault(x => x.Id.ToString().Equals(item.GarcomReferencia));
            var garcomAux = garcom.IsNull() ? (Garcom) new GarcomNenhum() : new Garcom(garcom);

            var pessoaRestaurante = new PessoaRestaurante(item.PessoaId, item.PessoaNome, item.PessoaCpf,
                item.PessoaCelular, item.PessoaTabelaPrecoReferencia, item.PessoaTabelaPrecoDescricao);

            return confirmado 
                ? new ItemMesaContaConfirmadoViewModel(item.ValorUnitario, produtoEmpresa, impressora, impressoraProduto,
                    item.NumeroMesaConta, item.NumeroMesa, item.Impresso, garcomAux, pessoaRestaurante,
                    item.NumeroMesaContaOrigem, item.DataHora, item.Descricao, item.Quantidade,
                    item.Observacoes, item.Cancelado, item.Id, item.GeradoItemPedido, item.Adicionais, item.ComponentesRemovidos, item.DepartamentoReferencia, item.ItemBase, item.NomeUsuarioAutorizouCancelamento, item.ResumoPedido)
                : new ItemMesaContaNaoConfirmadoViewModel(item.ValorUnitario, produtoEmpresa, impressora, impressoraProduto,
                    item.NumeroMesaConta, item.NumeroMesa, item.Impresso, garcomAux, pessoaRestaurante,
                    item.NumeroMesaContaOrigem, item.DataHora, item.Descricao, item.Quantidade,
                    item.Observacoes, item.Cancelado, item.Id, item.GeradoItemPedido, item.Adicionais, item.ComponentesRemovidos, item.DepartamentoReferencia, item.ItemBase, item.NomeUsuarioAutorizouCancelamento, item.ResumoPedido);
        }

        public void SetarFecharView(Action acao)
        {
            _acaoFecharView = acao;
        }

        public void FecharMethod()
        {
        }

        /// <summary>
        /// Sets the title to the service type and number, refreshes the caption and count, and
        /// moves the menu to its first category and, when one is selected, to that category's first
        /// item. It then lets PainelGarcom check the logged-in waiter and finally blocks the
        /// calling thread for 500 ms.
        /// </summary>
        public void Load()
        {
            _seletorDireito.Get<IPainelTitulo>()
                .AlterarTitulo(
                    $"{DadosSistema.TipoRestaurante} {_seletorDireito.Get<PainelInformarMesaConta>().Numero}");
            AtualizarDescricaoBotaoFinalizar();
            AtualizarNumeroItens();
            _seletor.Get<PainelCardapioBase>().Cardapios.PosicionarNoPrimeiro();
            if (_seletor.Get<PainelCardapioBase>().Cardapios.PossuiItemSelecionado)
            {
                _seletor.Get<PainelCardapioBase>().Cardapios.ItemSelecionado.ItensCardapio.PosicionarNoPrimeiro();
            }
            
            _seletorDireito.Get<PainelGarcom>().VerificarUsuarioGarcom();
            Thread.Sleep(500);
        }
        
        public void UnLoad()
        {
            
        }

        public bool PodeVoltar()
        {
            // Always false, so this panel never reports that it can go back on its own.
            return false;
        }

        public Lista<ItemMesaContaViewModel> ListaItemMesaConta { get; protected set; }

        public int NumeroItens
        {
            get => GetProperty(() => NumeroItens);
            // Passing AlterouQuantidade means that every change of the count also raises Total and
            // ExibirTotal.
            set => SetProperty(() => NumeroItens, value, AlterouQuantidade);
        }

        /// <summary>
        /// Adds up the totals of non-cancelled items, and gives zero when the list or its items are
        /// null.
        /// </summary>
        public decimal Total => ListaItemMesaConta?.Itens?.Where(i => !i.Cancelado).Sum(x => x.Total) ?? decimal.Zero;

        /// <summary>
        /// In PAF-ECF mode the total is hidden.
        /// </summary>
        public Visibility ExibirTotal => DadosSistema.IsPafEcf ? Visibility.Collapsed : Visibility.Visible;

        public bool Habilitado
        {
            get => GetProperty(() => Habilitado);
            set => SetProperty(() => Habilitado, value);
        }

        public ICommand AlterarGarcomCommand { get; protected set; }
        public ICommand AlterarDataHoraEntregaRetiradaCommand { get; protected set; }
        public ICommand CancelarItemMesaContaCommand { get; protected set; }
        public ICommand MoverParaCimaCommand { get; set; }
        public ICommand MoverParaBaixoCommand { get; set; }
        public ICommand TransferirMesaContaCommand { get; set; }
        public ICommand TransferirItensCommand { get; set; }
        public ICommand GravarCommand { get; set; }
        public ICommand SelecionarItemCommand { get; set; }
        public ICommand ReimprimirCommand { get; set; }

        /// <summary>
        /// Raised only after a successful delivery save. It carries the saved DTOs and the delivery
        /// date.
        /// </summary>
        public event EventHandler<ChamarDeliveryEvent> PublicouItensDeliveryEvent;

        protected virtual void OnPublicouItensDeliveryEvent(ChamarDeliveryEvent e)
        {
            PublicouItensDeliveryEvent?.Invoke(this, e);
        }
    }
}
