/*
 * Runs the fiscal document panel of the point of sale as a state machine around the Estado
 * property: its setter updates the operator message and title, raises
 * EstadoDocumentoFiscalChangedEvent, restores focus and, when the document ends up open or closed,
 * schedules import of a pending iFood order. Emitter callbacks (error, warning, block, open,
 * check-state, offline toggle) only assign Estado, so every transition goes through that setter.
 * The Pode* predicates gate the keyboard commands on the offline flag, the current state,
 * permissions and the panels registered in Seletor. Dispose and DesassinarEventos detach handlers
 * and subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Reactive.Disposables;
using System.Reactive.Subjects;
using DevExpress.Mvvm.Native;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Domain.Main;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosIfood;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Dto;
using MelriRa.Infrastructure.Crosscutting.Enuns;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.Utility;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Domain.Main.Aggregates.IfoodAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Aggregates.RecebimentosAgg.Boletos;
using MelriRa.Domain.Main.Aggregates.SeriesListaAlias;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.ModelosDocumentosFiscais;
using MelriRa.Domain.Main.Aggregates.RecebimentosAgg.Cashback;
using MongoDB.Bson;
using Otus.Infraestrutura;
using Otus.Infraestrutura.Events;
using Otus.Infraestrutura.Extensions;
using Otus.Infraestrutura.Helpers.LiberarRegistro;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Models.DadosSistema;
using Otus.Infraestrutura.Models.Emissor;
using Otus.Infraestrutura.Models.Emissor.ItensDocumentoFiscal;
using Otus.Infraestrutura.Models.Shortcuts;
using Otus.Infraestrutura.Models.Sockets;
using Otus.Infraestrutura.Service;
using Otus.Infraestrutura.Services;
using Otus.Infraestrutura.Services.GerenciadorImpressao;
using Otus.Infraestrutura.Services.Workers;
using Otus.Infraestrutura.ViewModels.Configuracoes;
using Otus.Infraestrutura.ViewModels.DocumentoFiscal;
using Otus.Infraestrutura.ViewModels.Paineis;
using Otus.Infraestrutura.ViewModels.PainelBuscaProdutoServico;
using Otus.Infraestrutura.ViewModels.MenuRapido;
using Otus.Infraestrutura.ViewModels.MenuRapido.Events;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Dtos;
using Otus.Modulo.PontoDeVendas.ExtensionsMethods;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.Models;
using Otus.Modulo.PontoDeVendas.Repositories;
using Otus.Modulo.PontoDeVendas.Services;
using Otus.Modulo.PontoDeVendas.Views.Paineis;
using Otus.Modulo.PontoDeVendas.Events;
using System.Reactive.PlatformServices;
using Otus.Infraestrutura.ExtensionsMethods.Infra;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Model;
using MelriRa.Infrastructure.Crosscutting.Module.BIMenuAdministrativo;
using MelriRa.Infrastructure.Crosscutting.Module.PontoDeVenda;
using MelriRa.Infrastructure.Crosscutting.Module.ProcessosPdv;
using Otus.Infraestrutura.Interfaces.MenuRibbon;
using Otus.Infraestrutura.Models.MenuRibbon;
using Otus.Modulo.PontoDeVendas.Views.Paineis.DocumentoFiscal;
using Otus.Modulo.PontoDeVendas.Views.Paineis.HeaderPrincipal;
using Otus.Infraestrutura.ViewModels.MensagensErro;
using Otus.Modulo.PontoDeVendas.ExtensionsMethods.Nfce;
using Otus.Modulo.PontoDeVendas.Models.Fidelidade;
using MelriRa.Infrastructure.Crosscutting.Criptografia;
using Otus.Infraestrutura.ViewModels.Animations.SlideAnimation;
using Otus.Infraestrutura.ViewModels.Confirm;
using Otus.Infraestrutura.ViewModels.Seletor.Events;
using Otus.Modulo.PontoDeVendas.Views.Animations;
using Otus.Modulo.PontoDeVendas.Views.Paineis.Seletor;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public partial class PainelDocumentoFiscal : PainelInformacao<PainelDocumentoFiscal, ItemDocumentoFiscal, InformacaoDocumentoFiscal>, 
        IPainelDocumentoFiscal,
        IAtalhos,
        IMenuRibbon
    {
        /// <summary>
        /// Raises the event with the state just stored; the null-conditional call makes a raise
        /// with no subscribers a no-op. In this code only the Estado setter calls it, after a real
        /// change of instance.
        /// </summary>
        protected void OnEstadoDocumentoFiscalChangedEvent(IEstadoDocumentoFiscal estadoDocumentoFiscal)
        {
            EstadoDocumentoFiscalChangedEvent?.Invoke(this, estadoDocumentoFiscal);
        }

        /// <summary>
        /// Each read builds a new observable: every subscriber attaches its own handler, which is
        /// removed when that subscription is disposed, and receives only the state object instead
        /// of the sender/args pair.
        /// </summary>
        public IObservable<IEstadoDocumentoFiscal> WhenEstadoDocumentoFiscalChangedEvent =>
            Observable.FromEventPattern<EventHandler<IEstadoDocumentoFiscal>, IEstadoDocumentoFiscal>(
                    x => EstadoDocumentoFiscalChangedEvent += x,
                    x => EstadoDocumentoFiscalChangedEvent -= x)
                .Select(x => x.EventArgs);

        #region OVERRIDES
        /// <summary>
        /// Handlers are removed before base.Dispose, because each subscription keeps a reference to
        /// this panel from the worker, list and product list; left attached, they would keep it
        /// alive and run against a disposed panel.
        /// </summary>
        public override void Dispose()
        {
            _bwItens.DoWork -= BwItensOnDoWork;
            Lista.AdicionouEvent -= ListaOnAdicionouEvent;
            Informacao.LimpouEvent -= InformacaoOnLimpouEvent;
            Informacao.ListaProdutoServico.AlterouItemSelecionadoEvent -= ListaProdutoServicoOnAlterouItemSelecionadoEvent;
            base.Dispose();
        }
        #endregion
        #region PROPERTIES

        /// <summary>
        /// The selected add-ons are grouped by an anonymous key, whose value equality puts add-ons
        /// sharing the highest-value flag, menu group and price table into one group, so that the
        /// products of each group are loaded with a single query for the logged company.
        /// </summary>
        private void ExecutarVenderAdicional(ItemMenuRapidoSelecionadoPontoDeVendaEvent @event)
        {
            foreach (var adicionais in @event.ItemMenuRapidoViewModel.AdicionaisSelecionados.GroupBy(x => new
            {
                x.Grupo.UtilizarItemMaiorValor,
                x.Grupo.GrupoMenuReferencia,
                x.Grupo.TabelaPrecoReferencia,
            }))
            {
                var adicionaisPe = ProdutoServicoEmpresaRepositoryRead.Find(ProdutoServicoEmpresaSpecifications.PorProdutosServicosEmpresaReferencia(
                    EntityBaseEmpresaSpecification<ProdutoServicoEmpresa>.PorEmpresa(DadosSistema.EmpresaLogada.Id),
                    adicionais.Select(y => y.ItemAdicionalMenuRapido.ProdutoServicoEmpresa.Id).ToArray()));

                foreach (var produtoServicoEmpresa in adicionaisPe)
                {
                    // A price table set on the group wins; otherwise the local price table is
                    // used, and with neither the product gets ObjectId.Empty.
                    var tabelaPrecoReferencia = adicionais.Key.TabelaPrecoReferencia;

                    produtoServicoEmpresa.SetarTabelaPreco(!tabelaPrecoReferencia.IsDefaultOrEmpty()
                        ? tabelaPrecoReferencia
                        : TabelaPrecoLocal?.Id ?? ObjectId.Empty);
                }

                foreach (var adicional in adicionais)
                {
                    var produtoServicoEmpresa = adicionaisPe.FirstOrDefault(x => x.Id.Equals(adicional.ItemAdicionalMenuRapido.ProdutoServicoEmpresa.Id));
                    // With the flag on, every add-on in the group is sold with the highest current
                    // sale price among the group's loaded products. For example, add-ons priced
                    // 3.00 and 5.00 each receive 5.00 as ComValorItemMaiorValor; with the flag off
                    // they receive 0.
                    var maiorValor = adicionais.Key.UtilizarItemMaiorValor
                        ? adicionaisPe.Max(x => x.Preco.PrecoVendaVigente)
                        : 0;

                    // Each add-on is sold separately with its own menu description, benefit
                    // discount and quantity. A zero-valued sale is allowed for every emitter
                    // except EcfService.
                    FluentFactory<ProdutoServicoLocalFactory>.Init()
                        .ComProdutoServicoEmpresa(produtoServicoEmpresa)
                        .ComSeletor(Seletor)
                        .ComImpressora(@event.ItemMenuRapidoViewModel.Impressora)
                        .ComPermissaoEstoqueNegativo(_perfilEmpresa.Configuracao.PermitirEstoqueNegativo)
                        .ComDescricaoMenuRapido(adicional.Descricao)
                        .ComValorDescontarBeneficio(adicional.ValorDescontarBeneficio)
                        .ComValorItemMaiorValor(maiorValor)
                        .ComVenderComValorZerado(_emissorService.IsNot<EcfService>())
                        .Criar()
                        .Vender(adicional.To<ItemMenuRapidoAdicionalSelecionadoViewModel>().Quantidade, false);
                }
            }
        }
        #endregion
        #region Comandos

        /// <summary>
        /// Each subscription is disposed and then set to null, so repeated calls do nothing more.
        /// The null also signals "not subscribed": ImportarPedidoIfoodSolicitado checks the iFood
        /// subscription for null before doing anything.
        /// </summary>
        public void DesassinarEventos()
        {
            _eventosCardapioDispose?.Dispose();
            _eventosCardapioDispose = null;

            _eventosObservacaoDispose?.Dispose();
            _eventosObservacaoDispose = null;

            _eventosMenuRapidoDispose?.Dispose();
            _eventosMenuRapidoDispose = null;

            _eventoFaturarPedidoIfoodDispose?.Dispose();
            _eventoFaturarPedidoIfoodDispose = null;
        }

        /// <summary>
        /// BeginInvoke queues the import and returns at once, so the Estado setter that calls this
        /// finishes its focus work first. At ApplicationIdle priority the import runs only after
        /// pending input and rendering, and never inside the setter that triggered it.
        /// </summary>
        private void AgendarImportacaoPedidoIfood()
        {
            Application.Current.Dispatcher.BeginInvoke(
                new Action(ImportarPedidoIfoodSolicitado),
                System.Windows.Threading.DispatcherPriority.ApplicationIdle);
        }

        /// <summary>
        /// Runs some time after it was scheduled, so everything it needs is checked again here
        /// instead of trusting the conditions that held when it was queued.
        /// </summary>
        private void ImportarPedidoIfoodSolicitado()
        {
            // Se não estiver assinado no PDV ou não houver pedido pendente, não faz nada.
            if (_eventoFaturarPedidoIfoodDispose.IsNull() ||
                !FaturarPedidoIfoodPdvEvent.PossuiPedidoPendente ||
                Estado is DocumentoFiscalCarregando ||
                Estado is DocumentoFiscalEmissorAviso)
            {
                return;
            }

            // The order is taken out of the pending slot before the readiness checks below. If
            // they fail, it is not put back, and the dialog directs the operator to import it
            // manually with Ctrl+Y.
            var pedido = FaturarPedidoIfoodPdvEvent.RetirarPedidoPendente();

            // O usuário pode ter trocado o documento em foco entre o recebimento do evento e o disparo agendado.
            if (!ReferenceEquals(Seletor.Painel, this) ||
                !EmissorCarregadoEPronto() ||
                !PodeAbrirPainelPedidosIfood())
            {
                DialogoFactory.MostrarDialogoConfirma(
                    $"Não foi possível faturar o pedido iFood {pedido.Numero} no PDV.{Environment.NewLine}" +
                    $"{Estado.MensagemOperador}{Environment.NewLine}" +
                    $"Conclua a operação em andamento e importe o pedido pelo Ctrl+Y.",
                    false);
                return;
            }

            // With a sale already open, any answer other than Yes ends here, and the order already
            // taken out stays out of the pending slot.
            if (Estado is DocumentoFiscalAberto &&
                DialogoFactory.MostrarDialogoSimNao(
                    $"Existe uma venda em andamento no PDV.{Environment.NewLine}" +
                    $"Incluir o pedido iFood {pedido.Numero} nela?") !=
                System.Windows.MessageBoxResult.Yes)
            {
                return;
            }

            // Reached with the document closed, or open with the operator's consent to add the
            // order to the sale in progress.
            EmitirDocumentoFiscal(pedido);
        }

        /// <summary>
        /// Assigning the same instance is a no-op, but states are usually built with Criar(), so a
        /// new instance of the same state type passes the guard and repeats the whole sequence. The
        /// message is updated before subscribers are notified, and focus is restored after them.
        /// </summary>
        public IEstadoDocumentoFiscal Estado
        {
            get { return _estado; }
            set
            {
                if (ReferenceEquals(value, _estado))
                    return;

                _estado = value;

                // Updates the operator message first, so subscribers notified below see the panel
                // already showing the new state.
                PainelMensagem.AlterarMensagem(_estado.MensagemOperador);

                if (_estado is DocumentoFiscalFechado)
                {
                    PainelTitulo.LimparTitulo();
                }

                OnEstadoDocumentoFiscalChangedEvent(_estado);

                RecuperarFoco();

                Informacao.ControlarFoco();

                // Only the open and closed states can receive an iFood order. Loading, warning,
                // error and blocked states leave any pending order waiting for a later transition.
                if ((_estado is DocumentoFiscalFechado || _estado is DocumentoFiscalAberto))
                {
                    if (FaturarPedidoIfoodPdvEvent.PossuiPedidoPendente)
                    {
                        AgendarImportacaoPedidoIfood();
                    }
                }
            }
        }

        public Otus.Modulo.PontoDeVendas.Aggregates.ConsumidorLocal Consumidor
        {
            get { return GetProperty(() => Consumidor); }
            protected set { SetProperty(() => Consumidor, value); }
        }

        public Otus.Modulo.PontoDeVendas.Aggregates.VendedorLocal Vendedor
        {
            get { return GetProperty(() => Vendedor); }
            protected set { SetProperty(() => Vendedor, value); }
        }

        public Otus.Modulo.PontoDeVendas.Aggregates.TabelaPrecoLocal TabelaPrecoLocal { get; protected set; }

        public DadosVeiculoMaquinaEquipamento DadosVeiculoMaquinaEquipamento { get; protected set; }

        public bool UtilizouCashback { get; protected set; }

        public bool RecalculouPrecoTabelaPreco { get; protected set; }

        public string TabelaPreco
        {
            get { return GetProperty(() => TabelaPreco); }
            set { SetProperty(() => TabelaPreco, value); }
        }

        /// <summary>
        /// Like TotalBruto and TotalDesconto, this is recomputed on every read and sums every item
        /// in Lista.Itens; unlike Vendedores, it does not filter on Ativo.
        /// </summary>
        public decimal ValorLimiteDesconto => Lista.Itens.Sum(x => x.ValorLimiteDesconto);

        public decimal TotalBruto => Lista.Itens.Sum(x => x.TotalBruto);

        public decimal TotalDesconto => Lista.Itens.Sum(x => x.Desconto);

        public ICommand PlusCommand { get; protected set; }

        public ICommand MinusCommand { get; protected set; }

        public ICommand F2Command { get; protected set; }

        public ICommand F3Command { get; protected set; }

        public ICommand F4Command { get; protected set; }

        public ICommand F5Command { get; protected set; }

        public ICommand F6Command { get; protected set; }

        public ICommand F7Command { get; set; }

        public ICommand F8Command { get; set; }

        public ICommand F9Command { get; set; }

        public ICommand CtrlF10Command { get; set; }

        public ICommand F10Command { get; set; }

        public ICommand F11Command { get; set; }

        public ICommand F12Command { get; set; }

        public ICommand DelCommand { get; protected set; }

        public ICommand UpCommand { get; protected set; }

        public ICommand DownCommand { get; protected set; }

        public ICommand CtrlICommand { get; protected set; }

        public ICommand CtrlFCommand { get; protected set; }

        public ICommand CtrlNCommand { get; protected set; }

        public ICommand CtrlGCommand { get; protected set; }

        public ICommand CtrlRCommand { get; protected set; }

        public ICommand CtrlTCommand { get; protected set; }

        public ICommand CtrlKCommand { get; protected set; }

        public ICommand CtrlBCommand { get; protected set; }

        public ICommand CtrlJCommand { get; protected set; }

        public ICommand CtrlOCommand { get; protected set; }

        public ICommand CtrlYCommand { get; protected set; }

        public ICommand CtrlECommand { get; protected set; }

        public ICommand AltMCommand { get; protected set; }

        public ICommand AltRCommand { get; protected set; }

        public ICommand AltF1Command { get; protected set; }

        public ICommand CtrlF3Command { get; protected set; }

        public ICommand CtrlF5Command { get; protected set; }

        public ICommand CtrlF9Command { get; protected set; }

        public ICommand CtrlF11Command { get; protected set; }

        public ICommand CtrlF12Command { get; protected set; }

        public ICommand HomeCommand { get; protected set; }

        public ICommand EndCommand { get; protected set; }

        public ICommand OemPlusCommand { get; protected set; }

        public ICommand AltPCommand { get; protected set; }

        public ICommand CtrlPCommand { get; protected set; }

        /// <summary>
        /// Layout width chosen by the stored width: 1366 gives 600 and 1024 gives 410, with 1280 as
        /// the threshold.
        /// </summary>
        public int Width
        {
            get
            {
                return _largura >= 1280
                    ? 600
                    : 410;
            }
        }
        /// <summary>
        /// Derived from Width rather than from the stored width: 600 gives 290 and anything else
        /// gives 190.
        /// </summary>
        public int WidthMetade
        {
            get
            {
                return Width == 600
                    ? 290
                    : 190;
            }
        }

        /// <summary>
        /// Keeps active items with a seller whose name does not contain "Nenhum", a case-sensitive
        /// match. Names are not deduplicated, so two items from one seller yield that name twice.
        /// </summary>
        public IEnumerable<string> Vendedores => Lista?.Itens.Where(x => x.Ativo && x.Vendedor != null && !x.Vendedor.Nome.Contains("Nenhum")).Select(y => y.Vendedor.Nome)
            .ToListEmptyWhenNull();

        /// <summary>
        /// True when at least one item, active or not, is a fuel item.
        /// </summary>
        public bool TemAbastecimento => Lista.Itens.Any(x => x is ItemDocumentoFiscalCombustivel);
        #endregion

        /// <summary>
        /// Sends the authorization number together with the Farmácia Popular id of the current
        /// pre-document, and returns whatever error list the service produces.
        /// </summary>
        public async Task<IEnumerable<string>> ConfirmarAutorizacaoFarmaciaPopular(long numero)
        {
            var erros = await _service.Canal<IFarmaciaPopularModuleService, Task<IEnumerable<string>>>(x =>
                x.ConfirmarAutorizacao(numero, PreDocumentoFiscal.IdFarmaciaPopular));

            return erros;
        }

        #region METODOS
        /// <summary>
        /// The guard keeps a repeated block from creating a new instance, which would otherwise
        /// pass the setter's reference check and raise the change event again.
        /// </summary>
        public void BloquearDocumentoFiscalSemComunicacaoServidor()
        {
            if (Estado is DocumentoFiscalBloqueadoSemComunicacaoServidor)
                return;
            Estado = DocumentoFiscalBloqueadoSemComunicacaoServidor.Criar();
        }

        /// <summary>
        /// Only leaves the no-server-communication block, ignoring every other state. It reopens
        /// the document and reloads the pre-document when there is none.
        /// </summary>
        public void DesbloquearDocumentoFiscal()
        {
            if (!(Estado is DocumentoFiscalBloqueadoSemComunicacaoServidor))
                return;

            Estado = DocumentoFiscalAberto.Criar();
            if (PreDocumentoFiscal.IsNull())
                RecarregarPreDocumentoFiscal();
        }

        private void VerificarPdvOffline()
        {
            // The status query runs only when the emitter converts to NfceService.
            HelperObject.To<NfceService>(_emissorService)?.ConsultarStatusServico();
        }
        private bool PodeVerificarPdvOffline()
        {
            // All three conditions are required: an NFC-e emitter, the local flag, and the offline
            // view permission.
            return _emissorService.Is<NfceService>() &&
                   _podeVerificarPdvOffline &&
                   DadosSistema.VerificarPermissao<PontoDeVendaOffline, Visualizar>();
        }
        #endregion

        private void OnDocumentoFiscalAberto(EventArgs args)
        {
            Estado = DocumentoFiscalAberto.Criar();
        }

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, this returns when the document is open, or
        /// when it is blocked by anything other than exactly
        /// DocumentoFiscalBloqueadoSemAberturaTurno. The exact-type test means a subclass of that
        /// block still returns here.
        /// </summary>
        private void OnVerificarEstadoDocumentoFiscal(EventArgs args)
        {
            if (Estado is DocumentoFiscalAberto ||
                Estado is DocumentoFiscalBloqueado &&
                !Estado.IsExactlyObject<DocumentoFiscalBloqueadoSemAberturaTurno>())
            {
                return;
            }

            // Asks the emitter whether the pre-document is closed and picks Aberto or Fechado.
            // Focus is restored 500 ms later on both paths, after the setter's own focus handling.
            if (!_emissorService.VerificarDocumentoFiscalFechado(PreDocumentoFiscal))
            {
                Estado = DocumentoFiscalAberto.Criar();

                DormirAsync(500, a => { Informacao.ControlarFoco(); });

                return;
            }

            Estado = DocumentoFiscalFechado.Criar();
            DormirAsync(500, a => { Informacao.ControlarFoco(); });
        }

        private void OnEmissorEmErro(string args)
        {
            // For a fuel station with a manual-note emitter, an error only moves a loading
            // document to closed and otherwise leaves the state unchanged. Every other emitter
            // switches to the error state, carrying the message only when it is not blank.
            if (DadosSistema.IsPostoCombustivel && _emissorService is INotaManualService)
            {
                if (Estado is DocumentoFiscalCarregando)
                    Estado = DocumentoFiscalFechado.Criar();
            }
            else
                Estado = !args.IsNull() && !string.IsNullOrWhiteSpace(args) ? DocumentoFiscalEmissorEmErro.Criar().ComMensagem(args) : 
                    DocumentoFiscalEmissorEmErro.Criar();   
        }

        private void OnEmissorAviso(string args)
        {
            // Warnings are ignored while any block state is active, so a warning never replaces a
            // block.
            if (Estado is DocumentoFiscalBloqueado)
                return;
            Estado = DocumentoFiscalEmissorAviso.Criar().ComMensagem(args);
        }

        private void OnDocumentoFiscalBloqueado(DocumentoFiscalBloqueado args)
        {
            Estado = args;
        }

        /// <summary>
        /// Updates the flag first, so the ribbon refresh and the document type rebuilt afterwards
        /// both see the new offline value.
        /// </summary>
        private void OnPdvEstadoOfflineAlterado(bool x)
        {
            PdvEstadoOffline = x;
            RaisePropertyChanged(() => MenuRibbon);
            CriarTipoDocumentoFiscalVerificandoPdvEstadoOffline();
        }

        private void SelecionarPainelBuscaProdutoServico()
        {
            Seletor.Selecionar<PainelBuscaProdutoServico>();
        }

        private void SelecionarPainelCatalogoGrupo()
        {
            Seletor.Selecionar<PainelCatalogoGrupo>();
        }

        /// <summary>
        /// Same condition as PodeSelecionarPainelComEstadoValidoOnline: online and in a valid
        /// document state.
        /// </summary>
        private bool PodeExecutarComEstadoValidoOnline()
        {
            return !PdvEstadoOffline && EstadoDocumentoFiscalValido();
        }

        private bool PodeSelecionarPainelComEstadoValidoOnline()
        {
            return !PdvEstadoOffline && EstadoDocumentoFiscalValido();
        }

        private void SelecionarPainelBuscaDocumentoAuxiliarVenda()
        {
            Seletor.Selecionar<PainelBuscaDocumentoAuxiliarVenda>();
        }

        private bool PodeSelecionarPainelBuscaDocumentoAuxiliarVendaOnline()
        {
            return !PdvEstadoOffline && PodeAbrirPainelBuscaDocumentoAuxiliarVenda();
        }

        private void SelecionarPainelBuscaPreVenda()
        {
            Seletor.Selecionar<PainelBuscaPreVenda>();
        }

        private bool PodeSelecionarPainelBuscaPreVendaOnline()
        {
            return !PdvEstadoOffline && PodeAbrirPainelBuscaPreVenda();
        }

        private void SelecionarPainelMenuFiscal()
        {
            Seletor.Selecionar<PainelMenuFiscal>();
        }

        /// <summary>
        /// The fiscal menu is available in every state except an open document.
        /// </summary>
        private bool PodeSelecionarPainelMenuFiscal()
        {
            return !(Estado is DocumentoFiscalAberto);
        }

        private void SelecionarPainelModuloRequisicoesExternas()
        {
            Seletor.Selecionar<PainelModuloRequisicoesExternas>();
        }

        private void ExecutarAlterarTipoEmissao()
        {
            _emissorService.AlterarTipoEmissao();
        }

        private bool PodeAlterarTipoEmissao()
        {
            // An NFC-e emitter may change emission type regardless of the document state; other
            // emitters need a valid state. The permission is required in both cases.
            return (HelperObject.Is<INfceService>(_emissorService) || EstadoDocumentoFiscalValido()) &&
                   DadosSistema.VerificarPermissao<PontoDeVenda, PermitirAlterarTipoEmissaoPontoDeVenda>();
        }

        private void SelecionarPainelBuscaKit()
        {
            Seletor.Selecionar<PainelBuscaKit>();
        }

        private bool PodeSelecionarPainelBuscaKit()
        {
            // The kit search is offered only when Seletor has that panel registered and the state
            // is valid.
            return Seletor.Get<PainelBuscaKit>() != null && EstadoDocumentoFiscalValido();
        }

        private void SelecionarPainelInformacoesNfce()
        {
            Seletor.Selecionar<PainelInformacoesNfce>();
        }

        private bool PodeSelecionarPainelInformacoesNfce()
        {
            // Requires the panel to be registered in Seletor and the document to be open.
            return Seletor.Get<PainelInformacoesNfce>() != null && HelperObject.Is<DocumentoFiscalAberto>(Estado);
        }

        private bool PodeAbrirRecebimentoOnline()
        {
            return !PdvEstadoOffline && PodeAbrirRecebimento();
        }

        private bool PodeImportarMesaContaClienteOnline()
        {
            return !PdvEstadoOffline && PodeImportarMesaContaCliente();
        }

        private bool PodeChamarSenhaOnline()
        {
            return !PdvEstadoOffline && PodeChamarSenha();
        }

        private void SelecionarPainelBuscaVendaPausada()
        {
            Seletor.Selecionar<PainelBuscaVendaPausada>();
        }

        private void PosicionarNoItemAnterior()
        {
            // When arrow-key navigation is flagged, the flag is cleared and the selection stays
            // where it is. Otherwise the list moves to the previous item and the flag is cleared,
            // so either way it is false afterwards.
            if (Informacao.UsouSetasTeclado)
            {
                Informacao.UsouSetasTeclado = false;
                return;
            }

            Lista.PosicionarNoAnterior();
            Informacao.UsouSetasTeclado = false;
        }
    }
}
