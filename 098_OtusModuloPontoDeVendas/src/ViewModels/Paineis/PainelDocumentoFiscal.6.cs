/*
 * Drives the point-of-sale fiscal document panel: loading the panel, adding items and importing
 * items from pharmacy programs or grouped table/tab lists. Load decides whether a new document may
 * start by checking the user's open turn and the cash-withdrawal limit, then sets the panel state.
 * Vender gates each item on turn, opening, PBM rules, price table and cost price before queueing
 * it. The seller is resolved on a background thread, and UI-bound work is sent back through
 * ThreadPrincipal.Executar. While an import runs, the _importandoParaDocumentoFiscal flag is held
 * true and is reset in a finally block.
 */
using DevExpress.Mvvm;
using DevExpress.XtraPrinting;
using MelriRa.Application.Core.Interfaces;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Application.Main.Dto.Auxiliares.Turnos;
using MelriRa.Application.Main.Dto.Auxiliares.Usuarios;
using MelriRa.Application.Main.Dto.Auxiliares.VendedoresTabelaPreco;
using MelriRa.Application.Main.Dto.Cadastros.BombasCombustivel;
using MelriRa.Application.Main.Dto.Cadastros.ProdutoServicoEmpresas;
using MelriRa.Application.Main.Dto.Cadastros.TanquesCombustivel;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Movimentacoes.AbastecimentoBicos;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModule;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dtos;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using MongoDB.Bson;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Models.DadosSistema.PerfisSistema;
using Otus.Infraestrutura.Models.Handlers;
using Otus.Infraestrutura.Models.Listas.Tokens;
using Otus.Infraestrutura.Models.Notificacoes;
using Otus.Infraestrutura.Models.Sessoes;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Handlers;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Prism.Commands;
using Prism.Regions;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public partial class PainelDocumentoFiscal : PainelInformacao<PainelDocumentoFiscal, ItemDocumentoFiscal, InformacaoDocumentoFiscal>, IPainelDocumentoFiscal, IAtalhos, IMenuRibbon
    {    
       #region Atributos, Construtores, Load

        public override void Load()
        {
            // A PBM query result left on the pre-document from an earlier sale is annulled through
            // the pharmacy service before the panel is set up again.
            if (PreDocumentoFiscal?.RetornoConsultaPbm?.IsNotNull() == true)
            {
                _farmaciaService.AnularVenda(PreDocumentoFiscal, 1);
            }
            // Runs on its own thread and returns at once, so the seller may still be unset when
            // the following steps run.
            VerificarUsuarioVendedor();
            Lista.PosicionarNoUltimo();
            if (!Lista.PossuiItemSelecionado)
                PainelTitulo.LimparTitulo();
            PainelMensagem.AlterarMensagem(Estado.MensagemOperador);
            // Offline, no server query is made and the flag stays false. Creating the document is
            // then still allowed, because the blocking check below only applies when the PDV is
            // online.
            var possuiTurnoAberto = false;
            if (!PdvEstadoOffline)
            {
                try
                {
                    // Blocks on .Result until the remote turn query returns. Any reply other than
                    // the TurnoDtoNull null-object counts as an open turn.
                    possuiTurnoAberto = _service.Canal<ITurnoModuleService, Task<TurnoDto>>(x => x.ObterTurnoAbertoDoUsuarioLogadoAsync()).Result.Is<TurnoDtoNull>() == false;
                }
                catch (Exception e)
                {
                    // A failed or unreachable turn query is treated the same as having no open
                    // turn.
                    possuiTurnoAberto = false;                    
                }
            }

            DadosSistema.SetarTurnoAbertoDoUsuario(possuiTurnoAberto);
            CriarTipoDocumentoFiscalVerificandoPdvEstadoOffline();
            // Focus is moved to the information field only after a 500 ms delay, not straight
            // after the state change.
            DormirAsync(500, a =>
           {

               Informacao.ControlarFoco();
           });
        }

        /// <summary>
        /// Chooses the panel state when loading. Online with no open turn, it publishes the
        /// blocked-without-turn state. When the withdrawal point is enabled and the stored amount
        /// is above the configured limit, it publishes the needs-withdrawal state. Otherwise it
        /// defers to CriarTipoDocumentoFiscal.
        /// </summary>
        private void CriarTipoDocumentoFiscalVerificandoPdvEstadoOffline()
        {
            if(DadosSistema.TurnoAberto == false && PdvEstadoOffline == false)
            {
                _eventPublisher.Publish(DocumentoFiscalBloqueadoSemAberturaTurno.Criar());
                return;
            }
            
            if (DadosSistema.ConfiguracaoDto.Saida.PontoDeSangria.Valor)
            {
                // Only the first stored withdrawal value is read. If there is none, the limit
                // check is skipped and the document is created.
                var valorSangria = _valorSangriaRepositoryRead.Find(ValorSangriaLocalSpecifications.All()).FirstOrDefault();
                // Strictly greater: with a limit of 500, a stored 500 still proceeds, while 600
                // blocks the document.
                if (valorSangria.IsNotNull() && valorSangria.Valor > DadosSistema.ConfiguracaoDto.Saida.ValorEstipuladoPontoDeSangria.Valor)
                {
                    _eventPublisher.Publish(DocumentoFiscalBloqueadoNecessarioSangria.Criar());
                    return;
                }

                   CriarTipoDocumentoFiscal();
            }
            else
            {
                CriarTipoDocumentoFiscal();
            }

        }

        /// <summary>
        /// The repository lookups in TrocarUsuarioVendedor run off the UI thread. Only when no
        /// seller has been chosen yet is the logged-in user's seller looked up.
        /// </summary>
        private void VerificarUsuarioVendedor()
        {
            var thread = new Thread(() =>
                                            {
                                                if (Vendedor != null)
                                                    return;
                                                TrocarUsuarioVendedor();
                                            });
            thread.Start();
        }
        /// <summary>
        /// Looks up the logged-in user by name. A missing user or an empty person reference sets
        /// the "none" seller. A natural person with seller data becomes the seller. Every other
        /// case leaves the seller unchanged.
        /// </summary>
        private void TrocarUsuarioVendedor()
        {

            var usuarioLogado = _usuarioRepositoryRead.PorNome(DadosSistema.NomeUsuario);
            if (usuarioLogado == null || usuarioLogado.PessoaReferencia.IsDefaultOrEmpty())
            {
                // IndicarVendedor is marshalled to the main thread because this method runs on the
                // background thread started above.
                ThreadPrincipal.Executar(() =>
                {
                    IndicarVendedor(VendedorLocal.CriarNenhum());
                });
            }
            else
            {
                var pessoaUsuario = _pessoaRepositoryRead.GetById(usuarioLogado.PessoaReferencia);
                if (pessoaUsuario.IsNotNull() && pessoaUsuario.IsFisica)
                {
                    var pessoaFisica = pessoaUsuario.To<Fisica>();
                    if (pessoaFisica.Vendedor != null)
                    {
                        ThreadPrincipal.Executar(() =>
                    {
                        IndicarVendedor(VendedorLocal
                                            .Criar()
                                            .ComPessoa(pessoaUsuario));
                    });
                    }
                }
            }

            // Raised in every branch, so the seller's visibility is re-evaluated even when no
            // seller was set.
            RaisePropertyChanged(() => ExibirVendedor);
        }
        #endregion

        #region PdvOfflineEvent

        protected void OnPdvOffline(bool pdvOffline)
        {
            PdvOfflineEvent?.Invoke(this, pdvOffline);
        }
        /// <summary>
        /// Wraps PdvOfflineEvent as an observable of the bool argument. Each subscription attaches
        /// its own handler, and disposing that subscription detaches it.
        /// </summary>
        public IObservable<bool> WhenPdvOfflineEventEvent
        {
            get
            {
                return Observable.FromEventPattern<EventHandler<bool>, bool>(
                    h => PdvOfflineEvent += h,
                    h => PdvOfflineEvent -= h).Select(x => x.EventArgs);
            }

        }

        #endregion 

        #region Métodos Auxiliares

        /// <summary>
        /// Leaves the state alone when it exactly matches one of the seven open, loading, blocked
        /// or emitter states. Any other state, including an already closed one, is replaced by a
        /// fresh closed state.
        /// </summary>
        private void CriarTipoDocumentoFiscal()
        {
            if(Estado.IsExactlyObject<DocumentoFiscalAberto>() ||
                Estado.IsExactlyObject<DocumentoFiscalBloqueadoSemComunicacaoServidor>() ||
                Estado.IsExactlyObject<DocumentoFiscalBloqueadoSemAberturaTurno>() ||
                Estado.IsExactlyObject<DocumentoFiscalCarregando>() ||
                Estado.IsExactlyObject<DocumentoFiscalBloqueado>() ||
                Estado.IsExactlyObject<DocumentoFiscalEmissorAviso>() ||
                Estado.IsExactlyObject<DocumentoFiscalEmissorEmErro>())
                return;

            Estado = DocumentoFiscalFechado.Criar();
        }

        #endregion

        #region Selecionados

        /// <summary>
        /// Hidden both when there is no seller and when the seller's name is the "Nenhum(a)" text.
        /// </summary>
        public Visibility ExibirVendedor
        {
            get
            {
                if (Vendedor != null && Vendedor?.Nome != "Nenhum(a)" )
                    return Visibility.Visible;

                return Visibility.Collapsed;
            }
        } 
        #endregion 

        #region Ação - Consulta da Lista

        private void ListaOnAdicionouEvent(object sender, ItemDocumentoFiscal itemDocumentoFiscal)
        {
            // The subtotal sums TotalLiquido over all items, whereas the quantity text counts only
            // active items.
            Subtotal = Lista.Itens.Sum(x => x.TotalLiquido);
            QuantidadeTotalDosItens = $"Quantidade total: {Lista.Itens.Where(x => x.Ativo).Sum(x => x.Quantidade)
                    .FormatarCampoValor(2)}";
            // Runs after every addition to the list, not only the first.
            ProcessarAberturaDoDocumentoFiscal();
        }

        #endregion

        #region Métodos Auxiliares - Edição

        /// <summary>
        /// Entry point for each item sold. The checks run in order: turn, opening of a new
        /// document, PBM restriction, price table override, commission, cost price and final state.
        /// The item is only queued if it passes all of them.
        /// </summary>
        public void Vender(ItemDocumentoFiscal itemDocumentoFiscal)
        {
            if (DadosSistema.TurnoAberto == false && PdvEstadoOffline == false)
            {
                DialogoFactory.MostrarDialogoConfirma(
                    $"É necessário realizar a abertura do turno antes de lançar item no documento fiscal",
                    horizontalAlignment: HorizontalAlignment.Center);
                return;
            }

            // Only the item that opens the document gets the current seller. A fuel-station
            // opening check that returns true stops the sale before the document opens.
            if (PodeAbrir())
            {
                if(VerificarProcessosAberturaPostoCombustivel()) return;

                ExecutarAbertura();
                itemDocumentoFiscal.ComVendedor(Vendedor);
            }
            // Throws rather than returning when the active PBM result forbids adding products, so
            // the caller receives the exception.
            VerificarAutorizacaoPbm(itemDocumentoFiscal);
            // The consumer price table chosen before any item was sent is applied to this one
            // item: its price is re-read from that table and pushed to the emitter. The flag is
            // then cleared, so later items skip this branch.
            if (_setouTabelaPrecoConsumidorSemItemLancado && TabelaPrecoLocal.IsNotNull())
            {
                var produtoServicoEmpresa = ProdutoServicoEmpresaRepositoryRead.GetOneBy(x=> x.Id, itemDocumentoFiscal.ProdutoServicoLocal.ProdutoServicoEmpresaReferencia);
                produtoServicoEmpresa.SetarTabelaPreco(TabelaPrecoLocal.Id);
                itemDocumentoFiscal.ComPrecoItemMesaConta(produtoServicoEmpresa.Preco.PrecoVendaVigente);
                _emissorService.AlterarPrecoUnitario(itemDocumentoFiscal, produtoServicoEmpresa.Preco.PrecoVendaVigente);
            }
            _setouTabelaPrecoConsumidorSemItemLancado = false;
            itemDocumentoFiscal.ComTabelaPreco(TabelaPrecoLocal);
            ProcessarComissaoTabelaPreco(itemDocumentoFiscal);
            if (Estado.IsNot<DocumentoFiscalAberto>())
                _emissorService.VerificarEstado();
            // Selling below cost requires the PontoDeVenda / PermitirVenderAbaixoPrecoCusto
            // permission. A null answer rejects the item. A granted authorization is recorded on
            // the pre-document.
            if (itemDocumentoFiscal.PrecoUnitario < itemDocumentoFiscal.ProdutoServicoLocal.PrecoCusto)
            {
                var permitirVenderAcimaDoLimiteDeDesconto =
                    DadosSistema.AutenticacaoService.Instancia.VerificarPermissao<PontoDeVenda, PermitirVenderAbaixoPrecoCusto>();

                if (permitirVenderAcimaDoLimiteDeDesconto == null)
                {
                    DialogoFactory.MostrarDialogoConfirma("Venda com preço abaixo do preço de custo não permitida.",
                        horizontalAlignment: HorizontalAlignment.Center);
                    return;
                }

                PreDocumentoFiscal?.AdicionarAutorizacao(permitirVenderAcimaDoLimiteDeDesconto);
            }

            // Checked again after _emissorService.VerificarEstado, because that call may have
            // moved the state away from open.
            if (Estado.IsNot<DocumentoFiscalAberto>())
            {
                DialogoFactory.MostrarDialogoConfirma("Documento fiscal fechado. Tente novamente!",
                    horizontalAlignment: HorizontalAlignment.Center);
                return;
            }

                    // The item is only queued here. AdicionarItemDocumentoFiscal is what later
                    // places items on the list.
                    _itens.Enqueue(itemDocumentoFiscal);
        }

        /// <summary>
        /// Items that are themselves PBM items are exempt, and so is any document with no PBM query
        /// result.
        /// </summary>
        private void VerificarAutorizacaoPbm(ItemDocumentoFiscal itemDocumentoFiscal)
        {
            if (PreDocumentoFiscal?.RetornoConsultaPbm == null || 
                itemDocumentoFiscal is ItemDocumentoFiscalPbm) 
                return;

            if (PreDocumentoFiscal.RetornoConsultaPbm.NaoPermiteAdicionarProdutos)
                throw new Exception("Não é permitido adicionar itens nesse documento fiscal.");
        }

        private void ProcessarComissaoTabelaPreco(ItemDocumentoFiscal itemDocumentoFiscal)
        {

            itemDocumentoFiscal.ProcessarComissaoTabelaPreco(TabelaPrecoLocal);
        }

        /// <summary>
        /// Runs on the main thread. Every property change on the item recalculates the subtotal and
        /// the active-quantity text over the whole list. The list is then moved to the new last
        /// item.
        /// </summary>
        private void AdicionarItemDocumentoFiscal(ItemDocumentoFiscal itemDocumentoFiscal)
        {
            ThreadPrincipal.Executar(() =>
            {
                itemDocumentoFiscal.WhenPropertyChanged.Subscribe(x =>
                {
                    Subtotal = Lista.Itens.Sum(y => y.TotalLiquido);                    
                });

                itemDocumentoFiscal.WhenPropertyChanged.Subscribe(x =>
                {
                    QuantidadeTotalDosItens = $"Quantidade total: {Lista.Itens.Where(a => a.Ativo).Sum(y => y.Quantidade).FormatarCampoValor(2)}";
                });

                Lista.Adicionar(itemDocumentoFiscal);
                Lista.PosicionarNoUltimo();
            });
        }

        /// <summary>
        /// Checks the MovimentacaoSaida / PermitirVenderAcimaDoLimiteDeDesconto permission through
        /// SessaoService. This is not the permission Vender checks for below-cost sales. A null
        /// result means it was not granted.
        /// </summary>
        public AutorizacaoDto PermitirVenderAcimaDoLimiteDeDesconto()
        {
            return SessaoService.VerificarPermissao<MovimentacaoSaida,
                    PermitirVenderAcimaDoLimiteDeDesconto>();
        }

        #endregion

        /// <summary>
        /// async void, so callers cannot await completion or catch exceptions from it. The import
        /// flag stays true until the loop and the pre-document update have finished.
        /// </summary>
        public async void EmitirDocumentoFiscal(FarmaciaPopularDto farmaciaPopularDto)
        {
            _importandoParaDocumentoFiscal = true;
            try
            {
                if (PodeAbrir())
                {
                    // Passing false opens the document without the turn and fuel checks that
                    // Vender applies.
                    ExecutarAbertura(false);
                }
                // Only items whose authorization code starts with the "00SM" prefix are imported.
                // Their product ids are then loaded in a single batch query.
                var itens = farmaciaPopularDto.Itens.Where(x => x.AutorizacaoMedicamento.StartsWith("00SM")).ToListEmptyWhenNull();
                var listaIds = itens.Select(x => ObjectId.Parse(x.ProdutoServicoEmpresaReferencia)).ToListEmptyWhenNull();
                // A reference that is not a valid ObjectId makes Parse throw here, before any item
                // is sold.
                var produtos = await ProdutoServicoEmpresaRepositoryRead.AggregateIn(listaIds);
                foreach (var item in itens)
                {
                    try
                    {
                        var produto = produtos
                            .FirstOrDefault(x => x.Id.ToString().Equals(item.ProdutoServicoEmpresaReferencia));
                        // A missing product is reported, and the loop continues with the next
                        // item.
                        if (produto == null)
                            throw new Exception($"O item '{item.Descricao}' não foi localizado na base de dados local!");
                        var medicamentoFarmaciaPopularLocal = FluentFactory<Aggregates.ProdutoServicoLocalFactory>
                            .Init()
                            .ComSeletor(Seletor)
                            .ComProdutoServicoEmpresa(produto)
                            .ComPermissaoEstoqueNegativo(_perfilEmpresa.Configuracao.PermitirEstoqueNegativo)
                            .ComItemFarmaciaPopular(item)
                            .ComInformacaoPesquisa(string.Empty)
                            .Criar() as MedicamentoFarmaciaPopularLocal;
                        // The factory result is cast with as, and Vender is called with the
                        // authorized quantity.
                        medicamentoFarmaciaPopularLocal.Vender(medicamentoFarmaciaPopularLocal.QuantidadeAutorizada, false);
                    }
                    catch (Exception e)
                    {
                        HelperException.ShowLastException(e);
                    }
                  
                }

                // The program id is stored even if some items failed.
                PreDocumentoFiscal.SetarIdFarmaciaPopular(farmaciaPopularDto.Id);
            }
            finally
            {
                _importandoParaDocumentoFiscal = false;
            }
        }

        /// <summary>
        /// Imports the products authorized by a PBM query. Each one is looked up by barcode within
        /// the logged-in company and sold on the main thread.
        /// </summary>
        public void EmitirDocumentoFiscal(IRetornoConsulta retornoConsultaPbm)
        {
            _importandoParaDocumentoFiscal = true;
            try
            {
                if (PodeAbrir())
                {
                    ExecutarAbertura(false);
                }
                foreach (var itemAutorizado in retornoConsultaPbm.ProdutosAutorizados)
                {
                    try
                    {
                        var produtoServicoEmpresa =
                            ProdutoServicoEmpresaRepositoryRead.FindOne(ProdutoServicoEmpresaSpecifications
                                .PorEmpresa(ProdutoServicoEmpresaSpecifications.PorCodigoBarras(itemAutorizado.CodigoBarras), DadosSistema.EmpresaLogada.Id));
                        if (produtoServicoEmpresa == null)
                        {
                            throw new Exception($"O item com código de barras '{itemAutorizado.CodigoBarras}' não foi localizado na base de dados local!");
                        }
                        var medicamentoLocal = FluentFactory<Aggregates.ProdutoServicoLocalFactory>.Init()
                                    .ComSeletor(Seletor)
                                    .ComProdutoServicoEmpresa(produtoServicoEmpresa)
                                    .ComPermissaoEstoqueNegativo(_perfilEmpresa.Configuracao.PermitirEstoqueNegativo)
                                    .ComProdutoAutorizadoPbm(itemAutorizado)
                                    .ComInformacaoPesquisa(string.Empty)
                                    .Criar() as MedicamentoPbmLocal;
                        ThreadPrincipal.Executar(() =>
                        { 
                        medicamentoLocal.Vender(medicamentoLocal.QuantidadeAutorizada, false);
                    });
                    }
                    catch (Exception e)
                    {
                        // Any item failure cancels the document, yet the loop still moves on to
                        // the remaining items. The PBM result is stored afterwards.
                        HelperException.ShowLastException(e);
                        ExecutarCancelamento();
                    }

                }

                PreDocumentoFiscal.SetarRetornoConsultaPbm(retornoConsultaPbm);
            }
            finally
            {
                _importandoParaDocumentoFiscal = false;
            }
        }

        /// <summary>
        /// Returns the items as they are unless grouping of point-of-sale imports is enabled. Items
        /// that agree on table/tab, product, unit price, waiter, commission, department, printers,
        /// cancellation, base item and the text of observations, add-ons and removed components are
        /// merged.
        /// </summary>
        private static List<ItemMesaContaDto> AgruparItensMesaConta(IEnumerable<ItemMesaContaDto> itens)
        {
            var itensForaEnumeravel = itens.ToListEmptyWhenNull();
            if (!DadosSistema.AgruparItensImportacaoPontoDeVendas)
                return itensForaEnumeravel;

            return itensForaEnumeravel
                .GroupBy(i => new
                {
                    i.NumeroMesaConta,
                    i.ProdutoServicoEmpresaReferencia,
                    i.ValorUnitario,
                    i.GarcomReferencia,
                    i.PercentualComissao,
                    i.DepartamentoReferencia,
                    i.ImpressoraReferencia,
                    i.ImpressoraProdutoReferencia,
                    i.Cancelado,
                    i.ItemBase,
                    ObservacoesToText = i.ObservacoesToText,
                    AdicionaisToText = i.AdicionaisToText,
                    ComponentesRemovidosToText = i.ComponentesRemovidosToText
                })
                .Select(g =>
                {
                    // Example: two matching items with quantities 1 and 2 and commissions 0.50 and
                    // 1.00 become one clone of the first item. The clone has quantity 3,
                    // commission 1.50 and both original Ids in ItensAgrupados.
                    var item = g.First().Clonar();
                    item.Quantidade = g.Sum(x => x.Quantidade);
                    item.ValorComissao = g.Sum(x => x.ValorComissao);
                    item.ItensAgrupados = g.Select(x => x.Id).ToListEmptyWhenNull();
                    return item;
                })
                .ToListEmptyWhenNull();
        }

        /// <summary>
        /// Delegates directly to the emitter service to issue a receipt from the given pre-sales.
        /// </summary>
        public void EmitirCancelarPreVendasMescladas(IEnumerable<MovimentacaoDto> preVendas)
        {
            _emissorService.EmitirCupomDasPrevendas(preVendas);
        }
    }
}
