/*
 * Base form logic for counter sales. It holds a MovimentacaoDto, sends remote calls through
 * IWService.Canal, and re-prices the sale when the principal view model reports a price-table
 * change. New items, whether single or expanded from a kit, go first to the caller's callback.
 * When the movement is a DAV they are then saved remotely, and the returned Numero, Versao and Id
 * are written back into Dto. After re-pricing, ObterMovimentacaoCalculada recomputes totals and
 * hands the result to PrincipalViewModel. A derived class must assign PrincipalViewModel before
 * AssinarEventos, CriarItensKit, ObterMovimentacaoCalculada or Dispose run.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Application.Main.Dto.Cadastros;
using MelriRa.Application.Main.Dto.Cadastros.Kits;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Application.Main.Dto.Financeiros.Formas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Movimentacoes.Financeiros;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Navegacao;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Services;
using Otus.Infraestrutura.ViewModels.Estoques.TiposEstoque;
using Otus.Infraestrutura.ViewModels.Saidas.Lancamentos;
using Otus.Modulo.Movimentacoes.Base.ViewModels;
using Otus.Modulo.Movimentacoes.Saidas.ViewModels.Balcoes.ListaCompras;
using Module = MelriRa.Infrastructure.Crosscutting.Module;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels
{
    [SuppressMessage("ReSharper", "RedundantArgumentDefaultValue")]
    public abstract class MovimentacaoBalcaoFormulario<TService, TPrincipalViewModel> : FormularioEntity<MovimentacaoDto>
        where TService : IMovimentacaoService<MovimentacaoBaseDto> 
        where TPrincipalViewModel : MovimentacaoDocumentoBalcaoViewModel
    {
        private readonly IWService _service;
        private readonly IAutenticacaoService _autenticacaoService;
        private readonly IBalancaService _balancaService; 
        /// <summary>
        /// Not assigned in this class; derived classes must set it, since event wiring, kit
        /// creation, recalculation and Dispose all dereference it.
        /// </summary>
        protected TPrincipalViewModel PrincipalViewModel;
        /// <summary>
        /// Receives a product-service id and a callback that gets the matching company product with
        /// its price data.
        /// </summary>
        protected readonly Action<string, Action<ProdutoServicoEmpresaDto>> PesquisarProdutoServico;
        /// <summary>
        /// Opens the stock-selection view for a stock parameter; the action runs once the user
        /// finishes, which CriarItensKit relies on to resume.
        /// </summary>
        protected readonly Action<ISelecaoCommandParameter, Action> NavegarEstoque;

        protected MovimentacaoBalcaoFormulario(MovimentacaoDto dto, 
                                               IWService service, 
                                               IAutenticacaoService autenticacaoService,
                                               IBalancaService balancaService,
                                               Action<string, Action<ProdutoServicoEmpresaDto>> pesquisarProdutoServico,
                                               Action<ISelecaoCommandParameter, Action> navegarEstoque) : base(dto)
        {
            _service = service;
            _autenticacaoService = autenticacaoService;
            _balancaService = balancaService;
            NavegarEstoque = navegarEstoque;
            PesquisarProdutoServico = pesquisarProdutoServico;
            // The scale is prepared as soon as the form is built; errors are shown to the user
            // rather than thrown, so construction still succeeds without a scale.
            InicializarBalanca();
        }
        
        /// <summary>
        /// Call only after PrincipalViewModel is set; Dispose removes the same handler.
        /// </summary>
        public void AssinarEventos()
        {
            PrincipalViewModel.AlterouTabelaPrecoCalcularItensEvent += PrincipalViewModelOnAlterouTabelaPrecoCalcularItensEvent;
        }
        
        /// <summary>
        /// Moves every item to the new table, re-prices it and sets its commission, then
        /// recalculates the whole movement.
        /// </summary>
        private void PrincipalViewModelOnAlterouTabelaPrecoCalcularItensEvent(object sender, TabelaPrecoDto tabelaPrecoDto)
        {
            // Shared by the callbacks of one pass: after one below-cost item is authorized, later
            // below-cost items in the same pass are re-priced without asking again.
            var autorizouVenderAbaixoPrecoCusto = false;
            foreach (var itemDto in Dto.Itens)
            {
                itemDto.TabelaPreco = tabelaPrecoDto;
                itemDto.CalculadoPeloSistema = true;
                PesquisarProdutoServico(itemDto.ProdutoServico.Id, produtoServicoEmpresa =>
                {
                    // A real table (not the TabelaPrecoDtoNull object) takes the price of that
                    // table's entry in the product's table list; otherwise the product's current
                    // sale price is used.
                    var precoVendaVigente = (!tabelaPrecoDto.Is<TabelaPrecoDtoNull>()) ? 

                                            produtoServicoEmpresa.Preco.ItensTabelaPreco
                                                                 .FirstOrDefault(x => x.TabelaPrecoReferencia == tabelaPrecoDto.Id).Preco :
                                           
                                            produtoServicoEmpresa.Preco.PrecoVendaVigente;
                    
                    // Example: cost 10 and table price 8 needs permission, while a price of 10 or
                    // more falls to the else branch and is applied directly.
                    if (precoVendaVigente < produtoServicoEmpresa.Preco.Custo.Valor)
                    {
                        // When permission is refused, the item keeps its previous informed price
                        // and commission, though its TabelaPreco and CalculadoPeloSistema were
                        // already changed above.
                        if (autorizouVenderAbaixoPrecoCusto)
                        {
                            // Commission is chosen before PrecoUnitarioInformado changes, so the
                            // DefinirPreco comparison in AlterarPercentualComissaoTabelaPreco sees
                            // the item's old price.
                            AlterarPercentualComissaoTabelaPreco(tabelaPrecoDto, itemDto, produtoServicoEmpresa);
                            itemDto.PrecoUnitarioInformado = precoVendaVigente;
                        }
                        else if (DadosSistema.AutenticacaoService.Instancia.VerificarPermissao
                                                        <Module.MovimentacaoSaida, PermitirVenderAbaixoPrecoCusto>() != null)
                        {
                            AlterarPercentualComissaoTabelaPreco(tabelaPrecoDto, itemDto, produtoServicoEmpresa);
                            itemDto.PrecoUnitarioInformado = precoVendaVigente;
                            autorizouVenderAbaixoPrecoCusto = true;
                        }
                    }
                    else
                    {
                        AlterarPercentualComissaoTabelaPreco(tabelaPrecoDto, itemDto, produtoServicoEmpresa);
                        itemDto.PrecoUnitarioInformado = precoVendaVigente;
                    }
                });
            }
            
            // Runs once after all items are visited, pushing the new totals to the principal view
            // model.
            ObterMovimentacaoCalculada();
        }
        
        /// <summary>
        /// Commission is taken first from the product's own entry for the table, if above zero.
        /// Otherwise it comes from the table itself, if real and above zero. For DefinirPreco
        /// tables, the table commission applies only when the item price differs from the table
        /// price. Example: table 5%, entry 0%, entry price 10, item price 9 gives 5%; item price 10
        /// leaves the commission unchanged.
        /// </summary>
        private static void AlterarPercentualComissaoTabelaPreco(TabelaPrecoDto tabelaPrecoDto, ItemDto itemDto, ProdutoServicoEmpresaDto produtoServicoEmpresa)
        {
            var itemTabelaPreco = produtoServicoEmpresa.Preco.ItensTabelaPreco.FirstOrDefault(x => x.TabelaPrecoReferencia.Equals(tabelaPrecoDto.Id));

            if (itemTabelaPreco.IsNotNull() && itemTabelaPreco.PercentualComissao > decimal.Zero)
            {
                itemDto.PercentualComissao = itemTabelaPreco.PercentualComissao;
            }
            else if (tabelaPrecoDto.IsNot<TabelaPrecoDtoNull>() && tabelaPrecoDto.PercentualComissao > decimal.Zero)
            {
                if (tabelaPrecoDto.TipoItensTabelaPreco == TipoItensTabelaPreco.DefinirPreco)
                {
                    if (itemDto.PrecoUnitarioInformado != produtoServicoEmpresa.Preco.ItensTabelaPreco.FirstOrDefault(x => x.TabelaPrecoReferencia == tabelaPrecoDto.Id).Preco)
                    {
                        itemDto.PercentualComissao = tabelaPrecoDto.PercentualComissao;
                    }
                }
                else
                {
                    itemDto.PercentualComissao = tabelaPrecoDto.PercentualComissao;
                }
            }
        }

        /// <summary>
        /// The price-table handler treats a non-null authorization as granted; derived classes use
        /// this check for negative-stock sales.
        /// </summary>
        protected AutorizacaoDto PermitirVenderEstoqueSaldoNegativo()
        {
            return _autenticacaoService.Instancia.VerificarPermissao<Module.MovimentacaoSaida, PermitirVenderEstoqueSaldoNegativo>();
        }

        protected AutorizacaoDto PermitirVenderAcimaDoLimiteDeDesconto()
        {
            return _autenticacaoService.Instancia.VerificarPermissao<Module.MovimentacaoSaida, PermitirVenderAcimaDoLimiteDeDesconto>();
        }

        /// <summary>
        /// async void: the caller cannot await it and failures are only displayed. The created item
        /// reaches the callback before the DAV save starts.
        /// </summary>
        protected async void CriarItem(ItemDto itemDto, Action<ItemDto> callBack)
        {
            try
            {
                var resultado = await _service.Canal<TService, Task<ItemDto>>(service =>
                    service.CriarItemMovimentacao(itemDto));

                callBack(resultado);
                SalvarDav(resultado);
            }
            catch (Exception exception)
            {
                exception.ShowLastException();
            }
        }
        
        /// <summary>
        /// Does nothing unless the movement is a DAV. Save errors are displayed rather than thrown.
        /// </summary>
        private async void SalvarDav(params ItemDto[] itensDto)
        {
            if (!Dto.Dav)
            {
                return;
            }
                        
            // A DAV that already has a number (saved before) sends only the given items with its
            // Id and Versao. A DAV with Numero 0 sends the whole Dto for its first save.
            var movimentacaoDto = Dto.Numero != 0 ? new MovimentacaoDto { Numero = Dto.Numero,
                                                                          Versao = Dto.Versao,
                                                                          Id = Dto.Id,
                                                                          Itens = itensDto} : 
                                                                          Dto;
                
            // The continuation displays failures through ThreadPrincipal.Executar.
            await _service.Canal<IMovimentacaoSaidaModuleService, Task<InformacaoMovimentacaoDto>>(service =>
                    service.SalvarDav(movimentacaoDto))
                .ContinueWith(task =>
                {
                    if (task.IsFaulted)
                    {
                        ThreadPrincipal.Executar(() => task.Exception.ShowLastException());
                        return;
                    }

                    var result = task.Result;
                    // Writing back the server's number, version and id makes the next save take
                    // the incremental branch and reference the current version.
                    Dto.Numero = result.Numero;
                    Dto.Versao = result.Versao;
                    Dto.Id = result.Id;
                });
        }

        /// <summary>
        /// The server expands the kit into items, and their company products are fetched in one
        /// call. Each stock-controlled product with a non-normal stock type prompts the user to
        /// pick stock. Every item is then calculated locally and the list goes to the callback.
        /// SalvarDav receives the items as returned by the server.
        /// </summary>
        protected async void CriarItensKit(KitDto kitDto, decimal quantidade, OperacaoFiscalDto operacaoFiscal, Action<IEnumerable<ItemDto>> callBack)
        {
            try
            {
                var resultado = await _service.Canal<IMovimentacaoSaidaModuleService, Task<IEnumerable<ItemDto>>>(service =>
                    service.CriarItensKitMovimentacao(PrincipalViewModel.MovimentacaoDto, kitDto.Id, quantidade,
                                                       operacaoFiscal, false, null, null, new PessoaDtoNull(),
                                                       new PessoaDtoNull(), null));
                    
                // This call is synchronous, unlike the kit expansion above.
                var produtosCadastro = _service.Canal<IProdutoServicoModuleService, IEnumerable<ProdutoServicoEmpresaDto>>
                    (service => service.ObterProdutoServicoEmpresaPorId(resultado.Select(x => x.ProdutoServicoEmpresaReferencia).ToArray()));
                var itensCalculados = new List<ItemDto>();
                foreach (var itemDto in resultado)
                {
                    // With no matching product, the item skips stock selection and goes straight
                    // to calculation.
                    var resultadoProdutoServico = produtosCadastro.FirstOrDefault(x => x.ProdutoServico.Id.Equals(itemDto.ProdutoServico.Id));

                    // Services (a real ServicoEmpresa) and products with normal stock need no
                    // stock choice.
                    if (resultadoProdutoServico.IsNotNull() && resultadoProdutoServico.ServicoEmpresa.Is<ServicoEmpresaDtoNull>() && !resultadoProdutoServico.ProdutoEmpresa.Estoque.IsNormal)
                    {
                        // Exposed through the notifying property so the stock view can bind to it
                        // during navigation.
                        TipoEstoque = new TipoEstoqueSaidaViewModel(null, resultadoProdutoServico.ProdutoEmpresa.Estoque)
                            .ObterTipoEstoque().ViewModelBase;

                        TipoEstoque.ProjectedAsViewModel();

                        // Bridges the navigation callback into an awaitable task, so items are
                        // handled one at a time, each waiting for its own selection.
                        var tcs = new TaskCompletionSource<bool>();

                        NavegarEstoque(TipoEstoque.EstoqueCommandParameter, () =>
                        {
                            // The quantity picked in the stock view replaces the kit quantity; a
                            // null TipoEstoque gives zero.
                            itemDto.Quantidade = TipoEstoque?.Quantidade ?? decimal.Zero;
                            itemDto.QuantidadeInformada = TipoEstoque?.Quantidade ?? decimal.Zero;
                            itemDto.Estoque = TipoEstoque.Dto;
                            tcs.SetResult(true);
                        });
                        
                        await tcs.Task;
                    }
                    
                    // The callback runs synchronously, so calculated items keep the server's
                    // order. An item whose calculation fails is left out, with the error shown.
                    ObterItemCalculado(itemDto, x => itensCalculados.Add(x));
                }

                callBack(itensCalculados);
                SalvarDav(resultado.ToArray());
            }
            catch (Exception exception)
            {
                exception.ShowLastException();
            }
        }

        /// <summary>
        /// Uses GetProperty and SetProperty so bound views are notified; it holds the stock view
        /// model for the kit item being handled.
        /// </summary>
        public TipoEstoqueBaseViewModel TipoEstoque
        {
            get { return GetProperty(() => TipoEstoque); }
            set { SetProperty(() => TipoEstoque, value); }
        }
        
        /// <summary>
        /// Runs the item through its projection and back to a DTO, where its values are computed.
        /// </summary>
        protected void ObterItemCalculado(ItemDto itemDto, Action<ItemDto> callBack)
        {
            try
            {
                var dto = itemDto.Morfar().ProjectedAsDto();
                callBack(dto);
            }
            catch (Exception exception)
            {
                exception.ShowLastException();
            }
        }
        
        /// <summary>
        /// Synchronous remote lookup; a null callback is allowed and just discards the result.
        /// </summary>
        protected void ObterPessoaPorId(string pessoaReferencia, Action<PessoaDto> callback)
        {
            var resultado = _service.Canal<IPessoaModuleService, PessoaDto>(service =>
                            service.ObterPessoaPorId(pessoaReferencia));
            
            if (callback != null)
            {
                callback(resultado);
            }
        }

        /// <summary>
        /// Unlike the other helpers, this one lets scale errors reach the caller.
        /// </summary>
        protected async Task<decimal> CapturarPeso()
        {
          return (await _balancaService.LerPeso()).Peso;
        }

        /// <summary>
        /// Reads the timeout before initializing; the returned value is not kept here.
        /// </summary>
        private void InicializarBalanca()
        {
            try
            {
                _balancaService.ObterTimeOut();
                _balancaService.Inicializar();
            }
            catch (Exception exception)
            {
                exception.ShowLastException();
            }
        }
        
        /// <summary>
        /// Takes a snapshot of the form and guarantees a non-null item list. It runs the movement
        /// projection with the logged user and the logged company's configuration, then copies the
        /// computed items, note and totals back into Dto before notifying PrincipalViewModel.
        /// </summary>
        protected void ObterMovimentacaoCalculada()
        {
            try
            {
                var movimentacaoDto = ToDto<MovimentacaoDto>();

                #region Ordenar
                
                var contas = movimentacaoDto.Contas;
                // OrderBy is deferred, so the sorting by Descricao happens whenever the assigned
                // sequence is enumerated.
                var formasPagamento = movimentacaoDto.FormasPagamento.OrderBy(x => x.Descricao);
                var itensDto = movimentacaoDto.Itens.ToListEmptyWhenNull();
                
                #endregion
                
                // Keeps the projection from receiving a null item list.
                Dto.Itens = itensDto;
                
                var dto = MovimentacaoProjection.Morfar(Dto, DadosSistema.NomeUsuario, ConfiguracaoProjection.Morfar(DadosSistema.ConfiguracaoDto, DadosSistema.EmpresaLogada.Id)).ProjectedAsDto();
        
                // Pessoa, accounts and payment forms come from the snapshot and override whatever
                // the projection produced.
                dto.Pessoa = movimentacaoDto.Pessoa;
                dto.Contas = contas;
                dto.FormasPagamento = formasPagamento;
                
                Dto.Itens = dto.Itens;
                Dto.ObservacaoCalculo = dto.ObservacaoCalculo;
                Dto.Total = dto.Total;
                Dto.TotalFinanceiro = dto.TotalFinanceiro;
                Dto.Contas = contas;
                Dto.FormasPagamento = formasPagamento;
                
                // Hands the recalculated DTO to the principal view model, which owns the displayed
                // sale.
                PrincipalViewModel.SetarMovimentacaoDto(dto);
            }
            catch (Exception exception)
            {
                exception.ShowLastException();
            }
        }

        /// <summary>
        /// Undoes AssinarEventos; PrincipalViewModel must still be set when this runs.
        /// </summary>
        public override void Dispose()
        {
            PrincipalViewModel.AlterouTabelaPrecoCalcularItensEvent -= PrincipalViewModelOnAlterouTabelaPrecoCalcularItensEvent;
            base.Dispose();
        }
    }
}
