/*
 * Command handlers and their "can execute" checks for the point-of-sale fiscal document panel:
 * opening other panels, changing an item's price, pausing a sale, opening the cash drawer, reading
 * the scale and returning restaurant items, plus building the keyboard-shortcut and ribbon menus.
 * The checks mostly test which state object `Estado` holds, the business-type flags on
 * `DadosSistema` (restaurant, hotel, pharmacy, fuel station) and the kind of `_emissorService`.
 * Most handlers first call `SessaoService.VerificarPermissao`, where a null result means the
 * action is denied, then record the authorization on `PreDocumentoFiscal` and switch panels
 * through `Seletor`. Shared state read here includes `Lista.ItemSelecionado`,
 * `PreDocumentoFiscal`, `Informacao` and `PdvEstadoOffline`.
 */
using DevExpress.Mvvm;
using DevExpress.Xpf.Core;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Application.Main.Dto.Sistema.Assinaturas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Enderecos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Converter.Documents.Men;
using MelriRa.Infrastructure.Crosscutting.DFe.Connection;
using MelriRa.Infrastructure.Crosscutting.DFe.Model;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Report;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using Otus.Infraestrutura.Events;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Services;
using Otus.Infraestrutura.ViewModels.MenuRapido;
using Otus.Modulo.Main.ViewModels.Conselho;
using Otus.Modulo.Main.ViewModels.Ifood;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Controllers;
using Otus.Modulo.PontoDeVendas.Events;
using Otus.Modulo.PontoDeVendas.Gateway;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.Models;
using Otus.Modulo.PontoDeVendas.Projections;
using Otus.Modulo.PontoDeVendas.Settings;
using Otus.Modulo.PontoDeVendas.Utils;
using Otus.Modulo.PontoDeVendas.Validations;
using Otus.Modulo.PontoDeVendas.ViewModels.Dialogos;
using Otus.Modulo.PontoDeVendas.ViewModels.Notas;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public partial class PainelDocumentoFiscal : PainelInformacao<PainelDocumentoFiscal, ItemDocumentoFiscal, InformacaoDocumentoFiscal>, IPainelDocumentoFiscal, IAtalhos, IMenuRibbon
    {
        /// <summary>
        /// Runs only for restaurants or hotels with an emitter other than NfceSat and at least one
        /// reference. If the user answers Yes, the items go back to their tables or accounts. If
        /// the user answers No, the references are marked as cancelled without returning items,
        /// together with the name of the user who authorized the cancellation. Because it is async
        /// void, callers cannot await it.
        /// </summary>
        private async void ReabrirMesasContas(IEnumerable<string>? itensMesasContasReferencias, bool possuiItensSemMesaContaReferencia, string nomeUsuarioAutorizouCancelamento)
        {
            // The null check comes before `Any()` in the short-circuit chain, so `Any()` is never
            // reached with a null sequence.
            if (!DadosSistema.IsRestauranteOuHotel || _emissorService.Tipo == TipoMovimentacao.NfceSat || HelperObject.IsNull(itensMesasContasReferencias) || !itensMesasContasReferencias.Any())
            {
                return;
            }

            if (DialogoFactory.MostrarDialogoSimNao($"Retornar os itens para a {DadosSistema.TipoRestaurante}") == MessageBoxResult.Yes)
            {
                await _service.Canal((IRestauranteModuleService x) => x.ReabrirItensMesasContas(itensMesasContasReferencias));

                // Items added after the import have no table or account reference, so the user is
                // told to enter them again by hand.
                if (possuiItensSemMesaContaReferencia)
                {
                    DialogoFactory.MostrarDialogoConfirma($"Atenção! Os itens lançados após a importação não retornaram para a {DadosSistema.TipoRestaurante} e devem ser lançados manualmente.");
                }

                // This return means the cancel-without-return call below runs only when the user
                // declined.
                return;
            }

            await _service.Canal((IRestauranteModuleService x) => x.SetarCanceladoDocumentoFiscalAntesFinalizacaoSemRetornoItensMesaConta(itensMesasContasReferencias, nomeUsuarioAutorizouCancelamento));
        }

        #region Painel

        #region Ao abrir painel

        private bool PodeAbrirPainelCatalogoGrupo()
        {
            return EstadoDocumentoFiscalValido();
        }
        #endregion

        #region Administrativo

        private void AbrirMenuAdministrativo()
        {
            // A null authorization means permission was denied, and the handler returns without
            // showing anything further.
            if (SessaoService.VerificarPermissao<PontoDeVenda, PermitirAcessoAoMenuAdministrativo>() is null)
                return;

            Seletor.Selecionar<PainelMenuAdministrativo>();
        }

        #endregion

        #region Ao abrir menu administratvo

        private bool PodeAbrirMenuAdministrativo()
        {
            // The admin menu is allowed only when no sale is open: closed, emitter warning,
            // blocked for missing shift opening, or blocked needing a sangria.
            return Estado is DocumentoFiscalFechado ||
                    Estado is DocumentoFiscalEmissorAviso ||
                    Estado is DocumentoFiscalBloqueadoSemAberturaTurno ||
                    Estado is DocumentoFiscalBloqueadoNecessarioSangria;
        }

        #endregion

        #region Observação geral do pedido

        private void AbrirObservacao()
        {
            Seletor.Selecionar<PainelObservacao>();
        }

        #endregion

        #region Ao abrir informar observação geral do pedido

        private bool PodeAbrirObservacao()
        {
            return Estado is DocumentoFiscalAberto;
        }

        #endregion

        #region Buscar vendedor

        private void AbrirBuscaVendedor()
        {
            Seletor.Selecionar<PainelBuscaVendedor, PainelDocumentoFiscal>();
        }

        #endregion

        #region Alterar preco venda

        /// <summary>
        /// Checks run in this order: the item's discount limit, the user's discount limit, a fuel
        /// item, then the price-change permission. Each refusal shows a message and stops before
        /// any change is made.
        /// </summary>
        private void AlterarPrecoVenda()
        {
            if (Lista.ItemSelecionado.LimiteDesconto > 0)
            {
                DialogoFactory.MostrarDialogoConfirma("Alteração de preço não permitida para item com limite de desconto");

                return;
            }

            if (DadosSistema.LimiteDescontoUsuario > 0)
            {
                DialogoFactory.MostrarDialogoConfirma("Alteração de preço não permitida usuário com limite de desconto");

                return;
            }

            if (Lista.ItemSelecionado.IsExactlyObject<ItemDocumentoFiscalCombustivel>())
            {
                DialogoFactory.MostrarDialogoConfirma("Alteração de preço não permitida para item combustível");

                return;
            }
            
            var autorizacao = SessaoService.VerificarPermissao<PontoDeVenda, PermitirAlterarPrecoVenda>();

            if (autorizacao is null)
                return;

            try
            {
                // The authorization is recorded before the price dialog, so it stays on the
                // pre-document even if the user cancels the entry.
                PreDocumentoFiscal?.AdicionarAutorizacao(autorizacao);

                decimal precoVenda = 0;

                // `precoVenda` starts at 0 and is filled through `ref`. Kit items ask for the
                // kit's own unit price only.
                var resultadoMensagem = DialogoFactory.MostrarDialogoEntradaDecimal(ref precoVenda, "Valor", Lista.ItemSelecionado.IsKitAssociado() ? "Informe o preço de venda unitário do kit somente" : "Informe o preço de venda unitário");

                // Cancelling, or entering zero or a negative value, stops here without changing
                // the item.
                if (resultadoMensagem is not MessageBoxResult.OK || precoVenda <= 0)
                    return;

                // Discount and surcharge are reset to 0 so the entered value becomes the final
                // unit price. The dialog only informs the user and offers no way to back out.
                if (Lista.ItemSelecionado.Desconto > 0 || Lista.ItemSelecionado.Acrescimo > 0)
                {
                    DialogoFactory.MostrarDialogoConfirma("Desconto/acréscimo do item será removido");

                    Lista.ItemSelecionado.ComDesconto(0);

                    Lista.ItemSelecionado.ComAcrescimo(0);
                }

                // Example: cost 10.00 and entered price 9.50 needs the extra below-cost
                // permission. That permission is checked through `AutenticacaoService` instead of
                // `SessaoService`.
                if (precoVenda < Lista.ItemSelecionado.PrecoCusto)
                {
                    var resultado = DadosSistema.AutenticacaoService.Instancia.VerificarPermissao<PontoDeVenda, PermitirVenderAbaixoPrecoCusto>();

                    if (resultado == null)
                    {
                        DialogoFactory.MostrarDialogoConfirma("Venda com preço abaixo do preço de custo não permitida.");

                        return;
                    }
                    
                    PreDocumentoFiscal?.AdicionarAutorizacao(autorizacao);
                }

                // The list item, the emitter and the saved pre-document are updated in that order.
                Lista.ItemSelecionado.ComPrecoUnitario(precoVenda);

                _emissorService.AlterarPrecoUnitario(Lista.ItemSelecionado, precoVenda);

                PreDocumentoFiscal.Salvar();
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma($"Falha ao alterar preço de venda do item{Environment.NewLine}{ex.Message}");
            }
        }

        /// <summary>
        /// Needs a selected item and is never offered for an NfceSat emitter.
        /// </summary>
        private bool PodeAlterarPrecoVenda()
        {
            return Lista.PossuiItemSelecionado && _emissorService.Tipo != TipoMovimentacao.NfceSat;
        }

        #endregion

        #region Salvar pre documento fiscal

        /// <summary>
        /// Asks for confirmation first and checks permission second. A refusal at either step
        /// leaves the sale untouched.
        /// </summary>
        private void SalvarPreDocumentoFiscal()
        {
            if (DialogoFactory.MostrarDialogoSimNao("Pausar venda para continuar depois?") != MessageBoxResult.Yes)
                return;

            if (SessaoService.VerificarPermissao<PontoDeVenda, PermitirPausarVenda>() is null)
                return;
            
            // `EmPagamento` is cleared before the projection, so the pre-document handed to the
            // projection has it set to false.
            PreDocumentoFiscal.EmPagamento = false;

            _preDocumentoFiscalPausadoRepositoryWrite.Add(PreDocumentoFiscalProjections.ProjectedPreDocumentoFiscalAsPreDocumentoFiscalPausado(PreDocumentoFiscal));

            // After the paused copy is stored, the current sale is finished so the terminal is
            // free for a new one.
            FinalizarDocumentoFiscal();
        }
        #endregion

        #region Ao salvar pre documento fiscal

        private bool PodeSalvarPreDocumentoFiscal()
        {
            // Only for users who can run Gerencial, Administrador or AdministradorIndustria
            // functions, only when a pre-document exists, and never at a fuel station.
            return DadosSistema.PodeExecutarFuncao(typeof(Gerencial), typeof(Administrador), typeof(AdministradorIndustria)) && HelperObject.IsNotNull(PreDocumentoFiscal) && !DadosSistema.IsPostoCombustivel;
        }
        #endregion

        #region Ao abrir buscar vendedor

        private bool PodeAbrirBuscaVendedor()
        {
            return EstadoDocumentoFiscalValido();
        }
        #endregion

        #region Abrir gaveta

        private void AbrirGaveta()
        {
            if (SessaoService.VerificarPermissao<PontoDeVenda, PermitirAbrirGaveta>() is null)
                return;

            _emissorService.AbrirGaveta();
        }
        #endregion

        #region Ao abrir gaveta

        private bool PodeAbrirGaveta()
        {
            // The drawer can also be opened while blocked for a required sangria, unlike most
            // actions gated by `EstadoDocumentoFiscalValido`.
            return EstadoDocumentoFiscalValido() || Estado is DocumentoFiscalBloqueadoNecessarioSangria;
        }
        #endregion

        #region Lançar peso | Solicitar quantidade manual

        /// <summary>
        /// Reads a weight with no product, so no tare is subtracted, and puts the weight followed
        /// by "*" into the input text, marking it with `CapturouPeso`. Exceptions are swallowed.
        /// </summary>
        private async Task LerPeso()
        {
            try
            {
                await ExecutarLerPeso(null, peso =>
                {
                    // A zero can reach the callback from manual entry. It is treated as a failed
                    // reading: the scale message is shown and the input is cleared.
                    if (peso == 0)
                    {
                        DialogoFactory.MostrarDialogoConfirma(new NaoFoiPossivelObterDadosBalancaException().Mensagem);

                        Informacao.Texto = string.Empty;

                        return;
                    }

                    // Focus is moved to the input before the text is written.
                    Informacao.ControlarFoco();

                    Informacao.Texto = $"{peso}*";

                    Informacao.CapturouPeso = true;

                });

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Every path that completes passes exactly one quantity to `callback`: either the scale
        /// reading or a manual entry. When a product is given, its tare is subtracted whenever it
        /// is above zero.
        /// </summary>
        public async Task ExecutarLerPeso(ProdutoEmpresa? produtoEmpresa, Action<decimal> callback)
        {
            decimal quantidade;

            try
            {
                // If the waiting message cannot be shown, for example because the timeout cannot
                // be obtained, the scale is skipped and manual entry is used.
                PainelMensagem.AlterarMensagemTimerComRetornoDaMensagemAnterior("Aguardando dados da balança...", _balancaService.ObterTimeOut());
            }
            catch (Exception)
            {
                callback.Invoke(SolicitarLancamentoManual(produtoEmpresa));

                return;
            }
            
            // Lets the UI render the waiting message before the scale read is awaited.
            DispatcherHelper.DoEvents();
            
            try
            {
                quantidade = (await _balancaService.LerPeso()).Peso;

                // Example: a reading of 0.800 with a tare of 0.050 gives 0.750. A result of zero
                // or less is treated as no data from the scale.
                produtoEmpresa.ToDo(x => quantidade = x.Tara > 0 ? quantidade - x.Tara : quantidade);

                if (quantidade <= 0)
                {
                    throw new NaoFoiPossivelObterDadosBalancaException();
                }
            }
            catch (NaoFoiPossivelObterDadosBalancaException)
            {
                // An empty or non-positive reading goes straight to manual entry without the
                // timeout message.
                callback.Invoke(SolicitarLancamentoManual(produtoEmpresa));

                return;
            }
            catch (Exception)
            {
                // Any other failure is reported as a timeout before falling back to manual entry.
                DialogoFactory.MostrarDialogoConfirma("Timeout - Não foi possível obter dados da balança.");

                callback.Invoke(SolicitarLancamentoManual(produtoEmpresa));

                return;
            }
            finally
            {
                // Clears the waiting message on success and on both fallback paths of this block.
                PainelMensagem.ForcarLimparMensagem();
            }

            callback.Invoke(quantidade);
        }

        /// <summary>
        /// The manual-entry dialog is given the product's current selling price, or 0 with no
        /// product, and the PAF-ECF flag. Tare is subtracted the same way as for a scale reading,
        /// so 1.000 entered with a tare of 0.100 gives 0.900.
        /// </summary>
        private static decimal SolicitarLancamentoManual(ProdutoEmpresa? produtoEmpresa)
        {
            var resultado = DialogoFactory.MostrarDialogoLancamentoManual(produtoEmpresa?.Preco.PrecoVendaVigente ?? 0, DadosSistema.IsPafEcf);

            produtoEmpresa.ToDo(x => resultado = x.Tara > 0 ? resultado - x.Tara : resultado);

            return resultado;
        }

        /// <summary>
        /// Asks for a price by hand and passes it to `callback` synchronously.
        /// </summary>
        public void ExecutarSolicitacaoLancamentoManual(Action<decimal> callback)
        {
            callback.Invoke(SolicitarLancamentoManualPreco());
        }

        private static decimal SolicitarLancamentoManualPreco()
        {
            return DialogoFactory.MostrarDialogoLancamentoManualPreco();
        }

        private bool PodeLerPeso()
        {
            return EstadoDocumentoFiscalValido();
        }
        #endregion

        #region Abrir recebimento

        private bool PodeAbrirRecebimento()
        {
            return Estado is DocumentoFiscalFechado;
        }

        private void AbrirRecebimento()
        {
            if (SessaoService.VerificarPermissao<PontoDeVenda, PermitirRecebimento>() is null)
                return;
            
            Seletor.Selecionar<PainelBuscaRecebimento>();
        }
        #endregion

        #region Importar mesa/conta cliente

        private void ImportarMesaContaCliente()
        {
            Seletor.Selecionar<PainelImportarMesaConta>();
        }

        private bool PodeImportarMesaContaCliente()
        {
            // Restaurants or hotels using NfceSat may import only while no sale is open. Everyone
            // else may import with a closed or open sale.
            if (DadosSistema.IsRestauranteOuHotel && _emissorService.Tipo == TipoMovimentacao.NfceSat)
            {
                return Estado is DocumentoFiscalFechado;
            }

            return Estado is DocumentoFiscalFechado || Estado is DocumentoFiscalAberto;
        }
        #endregion

        #region Painel Senha

        private void ChamarSenha()
        {
            if (SessaoService.VerificarPermissao<GerenciadorSenha, Visualizar>() is null)
                return;

            Seletor.Selecionar<PainelChamarSenha>();
        }

        private bool PodeChamarSenha()
        {
            // Needs a restaurant or hotel and at least one configured password panel. If any part
            // of the configuration chain is null, the comparison is false and the command stays
            // disabled.
            if (DadosSistema.IsRestauranteOuHotel)
            {
                if (DadosSistema.ConfiguracaoDto?.Saida?.QuantidadePaineisSenha?.Valor > 0)
                {
                    return Estado is DocumentoFiscalFechado || Estado is DocumentoFiscalAberto;
                }
            }

            return false;
        }

        #endregion

        #region Abrir importação parcial de mesa conta

        private void AbrirImportacaoParcialMesaConta()
        {
            Seletor.Selecionar<PainelImportacaoParcialMesaConta>();
        }

        private bool PodeAbrirImportacaoParcialMesaConta()
        {
            // Restaurants, and hotels using NfceSat, get this only when the sale is closed.
            // Example: a hotel with another emitter type may use it with a closed or open sale.
            if (!DadosSistema.IsRestaurante && !(DadosSistema.IsHotel && _emissorService.Tipo == TipoMovimentacao.NfceSat))
            {
                return Estado is DocumentoFiscalFechado || Estado is DocumentoFiscalAberto;
            }

            return Estado is DocumentoFiscalFechado;
        }
        #endregion

        #region Abrir painel adicionar mesa conta crédito cliente

        private void AbrirPainelAdicionarMesaContaCreditoCliente()
        {
            // The authorization is attached to the pre-document before the panel opens, so it is
            // recorded even if the panel is then left without adding credit.
            var autorizacao = SessaoService.VerificarPermissao<PontoDeVenda, PermitirAdicionarCreditoMesaConta>();
            
            if (autorizacao is null)
                return;

            PreDocumentoFiscal?.AdicionarAutorizacao(autorizacao);
            
            Seletor.Selecionar<PainelAdicionarMesaContaCreditoCliente>();
        }

        private bool PodeAbrirPainelAdicionarMesaContaCreditoCliente()
        {
            // Same rule as the partial import check: restaurants, and hotels using NfceSat, only
            // with a closed sale.
            if (!DadosSistema.IsRestaurante && !(DadosSistema.IsHotel && _emissorService.Tipo == TipoMovimentacao.NfceSat))
            {
                return Estado is DocumentoFiscalFechado || Estado is DocumentoFiscalAberto;
            }

            return Estado is DocumentoFiscalFechado;
        }
        #endregion

        #region Abrir painel menu rápido

        private void AbrirPainelMenuRapido()
        {
            // The quick menu is first enabled against the main `Seletor`, then shown in the left
            // selector. If the base menu panel is missing, the enabling step is skipped.
            SeletorEsquerdo.Get<PainelMenuRapidoBase>()?.Habilitar<PainelDocumentoFiscal>(Seletor);

            SeletorEsquerdo.Selecionar<PainelMenuRapidoPontoDeVenda>();
        }

        private bool PodeAbrirPainelMenuRapido()
        {
            // With NfceSat the quick menu is limited to a closed sale.
            if (_emissorService.Tipo != TipoMovimentacao.NfceSat)
            {
                return Estado is DocumentoFiscalFechado || Estado is DocumentoFiscalAberto;
            }

            return Estado is DocumentoFiscalFechado;
        }
        #endregion

        #region Painel Restaurante

        private void AbrirRestaurante()
        {
            // Uses the boolean check on `DadosSistema` and shows "Acesso negado!" itself, unlike
            // the session checks used elsewhere.
            if(!DadosSistema.VerificarPermissao<Restaurante, Visualizar>())
            {
                DialogoFactory.MostrarDialogoConfirma("Acesso negado!");
                
                return;
            }
            
            // The event is published with an empty string.
            DadosSistema.GetEventPublisher().Publish(new ChamarRestauranteEvent(string.Empty));
        }

        private bool PodeAbrirRestaurante()
        {
            return DadosSistema.IsRestauranteOuHotel;
        }

        #endregion

        #region Painel Ifood

        private void AbrirPainelPedidosIfood()
        {
            if (SessaoService.VerificarPermissao<PedidoIfood, Visualizar>() is null)
                return;

            Seletor.Selecionar<PainelBuscalPedidoIfood>();
        }

        private bool PodeAbrirPainelPedidosIfood()
        {
            if (!DadosSistema.IfoodDisponivel)
            {
                return false;
            }

            // With NfceSat only a closed sale qualifies; otherwise a closed or open sale does.
            // Either way the terminal must not be offline.
            if (_emissorService.Tipo == TipoMovimentacao.NfceSat ? Estado is DocumentoFiscalFechado : Estado is DocumentoFiscalFechado || Estado is DocumentoFiscalAberto)
            {
                return !PdvEstadoOffline;
            }

            return false;
        }
        #endregion

        #region Conferencia e Painel PBM

        private void ExecutarCtrlI()
        {
            if (DadosSistema.IsRestauranteOuHotel)
            {
                Seletor.Selecionar<PainelConferencia>();

                return;
            }

            if (DadosSistema.IsFarmacia)
            {
                Seletor.Selecionar<PainelPbm>();
            }
        }

        private bool PodeExecutarCtrlI()
        {
            // Pharmacies need a closed sale and an emitter that is not a manual note service.
            // Restaurants and hotels additionally need to be online.
            if (DadosSistema.IsFarmacia)
            {
                return Estado is DocumentoFiscalFechado && _emissorService.IsNot<INotaManualService>();
            }

            return DadosSistema.IsRestauranteOuHotel && !PdvEstadoOffline && Estado is DocumentoFiscalFechado;
        }

        #endregion
        #endregion

        #region IAtalho/IMenuRibbon

        /// <summary>
        /// A new list is built on each read, so callers get a copy rather than the state's own
        /// collection.
        /// </summary>
        public IReadOnlyCollection<string> Atalhos => new List<string>(Estado.Atalhos);

        /// <summary>
        /// Recomputed on every access, so it reflects the commands this instance exposes at that
        /// moment.
        /// </summary>
        private IEnumerable<ICommand> _listaComandos => HelperObject.ObterPropriedades<ICommand>(this);

        /// <summary>
        /// Joins fixed actions, panel entries and left-panel entries. `Union` drops duplicates by
        /// `ItemMenuAtalho` equality, and the result is ordered by shortcut text, so "Alt+F1" comes
        /// before "Ctrl+F5", which comes before "F4".
        /// </summary>
        public IEnumerable<ItemMenuAtalho> MenuRibbon => ObterItensMenuRibbonAcoes().Union(_itensMenuRibbonPaineis).Union(ObterMenuRibbonPainelEsquerdo()).OrderBy(x => x.Atalho);

        /// <summary>
        /// Each panel's ribbon entry is paired with the command of this view model whose key
        /// gesture has the same description. The title and tooltip come from the panel, and the
        /// command comes from here.
        /// </summary>
        private IEnumerable<ItemMenuAtalho> _itensMenuRibbonPaineis => Seletor.GetList<IItemMenuRibbon>().Select(item =>
        {
            var commandConvertido = _listaComandos.OfType<CustomDelegateCommand>().FirstOrDefault(x => x.KeyGesture.Descricao == item.Key.Descricao);

            return new ItemMenuAtalho(commandConvertido.KeyGesture.Descricao, item.Titulo, commandConvertido, item.ToolTip);
        });

        private IEnumerable<ItemMenuAtalho> ObterMenuRibbonPainelEsquerdo()
        {
            return SeletorEsquerdo.Get<IPainelEsquerdo>().MenuRibbon;
        }

        private IEnumerable<ItemMenuAtalho> ObterItensMenuRibbonAcoes()
        {
            var listaItensMenuAtalhos = new List<ItemMenuAtalho>()
            {
                new ItemMenuAtalho("F4", "Abrir venda", F4Command),
                new ItemMenuAtalho("F5", "Finalizar venda", F5Command),
                new ItemMenuAtalho("F6", "Cancelar venda", F6Command),
                new ItemMenuAtalho("End", "Abrir gaveta", EndCommand),
                new ItemMenuAtalho("Ctrl+F5", "Inicializar emissor", CtrlF5Command),
                new ItemMenuAtalho("Alt+M", "Abrir menu", AltMCommand),
                new ItemMenuAtalho("Delete", "Cancelar item", DelCommand),
                new ItemMenuAtalho("↑", "Mv cima", UpCommand),
                new ItemMenuAtalho("↓", "Mv baixo", DownCommand),
                new ItemMenuAtalho("Ctrl+P", "Pausar venda", CtrlPCommand),
                new ItemMenuAtalho("Alt+R", "Nova Conta/Mesa", AltRCommand)
            };

            // The Alt+F1 label is chosen when the menu is read, so it matches the current offline
            // state.
            if (PdvEstadoOffline)
            {
                listaItensMenuAtalhos.Add(new ItemMenuAtalho("Alt+F1", "Desativar PDV Off-line", AltF1Command));
            }
            else
            {
                listaItensMenuAtalhos.Add(new ItemMenuAtalho("Alt+F1", "Ativar PDV Off-line", AltF1Command));
            }

            // The emission-type change appears only for an NFC-e emitter.
            if (_emissorService is INfceService)
            {
                listaItensMenuAtalhos.Add(new ItemMenuAtalho("Ctrl+F11", "Alterar tipo de emissão", CtrlF11Command));
            }

            // The price change is hidden for ECF emitters. `PodeAlterarPrecoVenda` separately
            // rules out NfceSat.
            if (_emissorService.IsNot<IEcfService>())
            {
                listaItensMenuAtalhos.Add(new ItemMenuAtalho("Alt+P", "Alterar preço de venda", AltPCommand));
            }

            return listaItensMenuAtalhos;
        }
        #endregion

        /// <summary>
        /// Backed by `GetProperty`/`SetProperty`, which raise change notification for binding. Only
        /// this class and derived classes can set it.
        /// </summary>
        public decimal Subtotal
        {
            get => GetProperty(() => Subtotal);
            protected set => SetProperty(() => Subtotal, value);
        }

        /// <summary>
        /// Held as text, not as a number.
        /// </summary>
        public string QuantidadeTotalDosItens
        {
            get => GetProperty(() => QuantidadeTotalDosItens);
            set => SetProperty(() => QuantidadeTotalDosItens, value);
        }

        /// <summary>
        /// Always false, so back navigation is never available from this panel.
        /// </summary>
        public override bool PodeVoltar()
        {
            return false;
        }
    }
}
