/*
 * Drives the screen for returning items from DAV and DAV-OS sales: a customer is chosen, then
 * returnable lines are loaded either from chosen products or from chosen movements, and the user
 * enters how much of each to return. Both loading paths call remote services, build
 * ItemDevolvidoDavViewModel rows into Itens, sort them by document number descending, and copy
 * them into _itens. _itens keeps the full set, while Itens shows only the rows matching the
 * current text filter. Product and movement selections run their callbacks on a new thread behind
 * a loader and move list changes to the main thread through ThreadPrincipal. Entered quantities
 * live on the visible rows, so PesquisarItens copies them back into _itens before each rebuild,
 * and AtualizarDto clears the filter before writing only rows with a quantity above zero into the
 * DevolucaoDto.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.EmissoesModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Commands;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Validations;
using Otus.Modulo.Devolucoes.Models.Enums;
using NClone;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.EmissoesModulo.Impostos;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Validations;
using System.Windows;
using MelriRa.Infrastructure.Crosscutting.ExecuteService;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto.Configuracoes;

namespace Otus.Modulo.Devolucoes.ViewModels
{

    /// <summary>
    /// Extends DevolucaoViewModel, whose Dto holds the DevolucaoDto being edited and receives the
    /// item list from both loading paths.
    /// </summary>
    public class DevolucaoDavViewModel : DevolucaoViewModel
    {
        /// <summary>
        /// Full, unfiltered set of rows behind the search; Itens holds only the rows matching
        /// InformacaoPesquisa. Both loading paths and ProjectedAsViewModel replace it from Itens,
        /// and RemoverItem removes from both.
        /// </summary>
        public Lista<ItemDevolvidoDavViewModel> _itens;

        public DevolucaoDavViewModel() { }

        /// <summary>
        /// Only this constructor wires the commands; instances built with the parameterless one
        /// leave them unset. The add commands' can-execute checks keep product-based and
        /// movement-based loading mutually exclusive.
        /// </summary>
        public DevolucaoDavViewModel(DevolucaoDto dto) : base(dto)
        {
            RemoverItemCommand = new DelegateCommand<ItemDevolvidoDavViewModel>(RemoverItem, PodeRemoverItem);
            AdicionarProdutosCommand = new AsyncCommand(AdicionarPorProduto, PodeAdicionarPorProduto);
            AdicionarMovimentacoesCommand = new AsyncCommand(AdicionarPorMovimentacao, PodeAdicionarPorMovimentacao);
            RemoverProdutoCommand = new DelegateCommand(RemoverProduto);
            RemoverMovimentacaoCommand = new DelegateCommand(RemoverMovimentacao);
            PesquisarCommand = new DelegateCommand(PesquisarItens, PodePesquisarItens);
            LimparCommand = new DelegateCommand(LimparPesquisa);
        }

        /// <summary>
        /// Free text for filtering the rows; PesquisarItens normalizes it and LimparPesquisa
        /// empties it.
        /// </summary>
        public string InformacaoPesquisa { get => GetProperty(() => InformacaoPesquisa); set => SetProperty(() => InformacaoPesquisa, value); }

        /// <summary>
        /// Rebuilds Itens from _itens using the filter text. Visible rows are fresh objects, so it
        /// first copies each visible row's QuantidadeDevolver back into the matching _itens row,
        /// matched by NumeroItem and NumeroDocumento, before discarding them.
        /// </summary>
        private void PesquisarItens()
        {
            // Diacritics are removed and the text is lowercased; an empty filter matches every
            // row, since any string contains the empty string.
            var informacao = HelperString.RemoveDiacritics(InformacaoPesquisa.ToStringEmptyWhenNull()).ToLower();

            foreach (var item in _itens.Itens)
            {
                var item2 = Itens.Itens.FirstOrDefault(x => x.NumeroItem == item.NumeroItem
                                                         && x.NumeroDocumento == item.NumeroDocumento);
                // Rows hidden by the current filter have no visible counterpart and keep their
                // stored quantity.
                if (item2 == null)
                    continue;

                item.QuantidadeDevolver = item2.QuantidadeDevolver;
                // Also written to EstoqueDevolvido.Quantidade because that value is what the
                // rebuild below passes as the row's quantity to return.
                item.EstoqueDevolvido.Quantidade = item2.QuantidadeDevolver;
            }

            Itens.Limpar();

            // Each match becomes a new view model; the ninth argument carries the synced quantity,
            // so an entered 2 survives a change of filter.
            Itens.Adicionar(_itens.Itens.Where(x => x.ToText.StartsWith(informacao) || x.ToText.Contains(informacao))
                                        .Select(itemDevolvido => new ItemDevolvidoDavViewModel(itemDevolvido.ProdutoServicoEmpresaReferencia,
                                                                                                  itemDevolvido.Codigo,
                                                                                                  itemDevolvido.Descricao,
                                                                                                  itemDevolvido.Unidade,
                                                                                                  itemDevolvido.PrecoUnitario,
                                                                                                  itemDevolvido.NumeroItem,
                                                                                                  itemDevolvido.EstoqueVenda,
                                                                                                  itemDevolvido.EstoqueDevolvido,
                                                                                                  itemDevolvido.EstoqueDevolvido.Quantidade,
                                                                                                  itemDevolvido.PrecoUnitarioGerarCredito,
                                                                                                  itemDevolvido.NumeroDocumento,
                                                                                                  itemDevolvido.MovimentacaoReferencia,
                                                                                                  itemDevolvido.Cancelado)));

            // With no filter the selection moves to the last row, otherwise to the first match.
            if (string.IsNullOrWhiteSpace(informacao))
                Itens.PosicionarNoUltimo();
            else Itens.PosicionarNoPrimeiro();
        }

        /// <summary>
        /// Checks Dto.Itens, which both loading paths assign, rather than the visible list.
        /// </summary>
        private bool PodePesquisarItens()
        {
            return Dto.Itens.Any();
        }

        /// <summary>
        /// Runs the search with empty text, restoring every row from _itens.
        /// </summary>
        private void LimparPesquisa()
        {
            InformacaoPesquisa = string.Empty;
            PesquisarItens();
        }

        /// <summary>
        /// Discards the product selection; with ProdutoDescricao empty,
        /// PodeAdicionarPorMovimentacao can become true again.
        /// </summary>
        private void RemoverProduto()
        {
            ProdutosEmpresa = new List<ProdutoServicoEmpresaDtoNull>();
            ProdutoDescricao = string.Empty;
            RecuperarFoco();
        }

        /// <summary>
        /// Discards the movement selection; with MovimentacaoDescricao empty,
        /// PodeAdicionarPorProduto can become true again.
        /// </summary>
        private void RemoverMovimentacao()
        {
            Movimentacoes = new Lista<MovimentacaoDto>();
            MovimentacaoDescricao = string.Empty;
            RecuperarFoco();
        }


        #region PessoaCommandParameter

        /// <summary>
        /// Built anew on each read; opens PessoaListaView and accepts only people passing
        /// ValidacaoPessoa.
        /// </summary>
        public ISelecaoCommandParameter PessoaCommandParameter => new SelecaoValidacaoCommandParameter<PessoaDto>("PessoaListaView", SelecionouPessoa, ValidacaoPessoa);

        /// <summary>
        /// Accepts a person only when Cliente is not ClienteDtoNull and ConsumidorReservadoSistema
        /// is false; otherwise the message is shown.
        /// </summary>
        private ValidateParameterPessoa<PessoaDto> ValidacaoPessoa => new ValidateParameterPessoa<PessoaDto>(x => x.Cliente.IsNot<ClienteDtoNull>() && !x.ConsumidorReservadoSistema, "Selecione uma pessoa do tipo 'Cliente'!", TipoPessoaCadastro.Cliente);

        /// <summary>
        /// Stores the chosen customer's name, id and formatted document;
        /// MovimentacaoCommandParameter is re-raised because it embeds PessoaDocumento.
        /// </summary>
        private void SelecionouPessoa(PessoaDto pessoa)
        {
            PessoaNome = pessoa.Nome;
            PessoaReferencia = pessoa.Id;
            PessoaDocumento = pessoa.CpfCnpjFormatado;
            RaisePropertyChanged(() => MovimentacaoCommandParameter);
        }


        #endregion

        #region PesquisarCadastroCommand
        /// <summary>
        /// Creates a new command on each read; its parameter is handed through as the navigation
        /// callback for the search.
        /// </summary>
        public ICommand PesquisarPessoaCommand => new DelegateCommand<ICommand>(PesquisarPessoa);

        /// <summary>
        /// Declared async void, so the command cannot await it. The typed name is the search text,
        /// restricted to clients and checked with ValidacaoPessoa.
        /// </summary>
        private async void PesquisarPessoa(ICommand navegarCommand)
        {
            await PesquisaPessoa.ExecutarAsync(PessoaNome, TipoPessoaCadastro.Cliente, SelecionouPessoa, parametro => navegarCommand.Execute(parametro), validateParameter: ValidacaoPessoa);
        }


        /// <summary>
        /// Required rejects an empty customer name.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Cliente' é obrigatório.")]
        public string PessoaNome
        {
            get => GetProperty(() => PessoaNome);
            // The callback runs after each change, so clearing the name also drops the stored
            // reference.
            set => SetProperty(() => PessoaNome, value, RemoverPessoaQuandoNomeApagado);
        }

        /// <summary>
        /// Acts only when the name became null or empty, clearing id and document so no stale
        /// customer stays linked.
        /// </summary>
        private void RemoverPessoaQuandoNomeApagado()
        {
            if (!PessoaNome.IsNullOrEmpty())
                return;

            PessoaReferencia = string.Empty;
            PessoaDocumento = string.Empty;
            RaisePropertyChanged(() => MovimentacaoCommandParameter);
        }

        /// <summary>
        /// Empty whenever no reference is held, so Required fails when a name is present but no
        /// customer was chosen through the search.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "Selecione o campo 'Pessoa' pela pesquisa: o texto digitado nao corresponde a um cadastro.")]
        public string PessoaSelecionada => !PessoaReferencia.IsNullOrEmpty() ? PessoaNome : string.Empty;

        /// <summary>
        /// Customer id, sent to ObterMovimentacoesPorProdutoDevolucao and compared against each
        /// movement's owner in AdicionarMovimentacao.
        /// </summary>
        public string PessoaReferencia { get; protected set; }
        public string PessoaDocumento { get; protected set; }

        #endregion

        #region ProdutoCommandParameter

        /// <summary>
        /// Built on each read. The selection callback starts a new thread behind a loader, keeps
        /// only entries whose ProdutoEmpresa is exactly ProdutoEmpresaDto, and warns once when any
        /// were dropped.
        /// </summary>
        public ISelecaoCommandParameter ProdutoCommandParameter => new SelecaoCommandParameter<IEnumerable<ProdutoServicoEmpresaDto>>("ProdutoServicoListaView", produtoServico =>
        {
            LoaderProcessoService.MostrarLoader("Processando...");
            new System.Threading.Thread(() =>
            {
                try
                {
                    if (produtoServico.Any(x => !x.ProdutoEmpresa.IsExactlyObject<ProdutoEmpresaDto>()))
                        DialogoFactory.MostrarDialogoConfirma("Apenas produtos vendáveis serão adicionados.");

                    // Products with any other ProdutoEmpresa type are left out here.
                    ProdutosEmpresa = produtoServico.Where(x => x.ProdutoEmpresa.IsExactlyObject<ProdutoEmpresaDto>());
                }
                finally
                {
                    LoaderProcessoService.EsconderLoader();
                    // Runs even on failure: hides the loader and summarizes the selection. For
                    // example, 3 products give '3 Produtos selecionados', 1 gives its description,
                    // and none gives empty.
                    ProdutoDescricao = ProdutosEmpresa?.Count() > 1 ? $"{ProdutosEmpresa?.Count()} Produtos selecionados" : ProdutosEmpresa?.FirstOrDefault()?.ProdutoServico?.Descricao ?? string.Empty;
                    RecuperarFoco();
                }
            }).Start();

        });

        public string ProdutoDescricao { get => GetProperty(() => ProdutoDescricao); set => SetProperty(() => ProdutoDescricao, value); }
        /// <summary>
        /// True when any visible row is cancelled.
        /// </summary>
        public bool PossuiItemNaoEncontrado => Itens.Itens.Any(x => x.Cancelado);
        /// <summary>
        /// Product selection consumed by AdicionarPorProduto and reset after it.
        /// </summary>
        public IEnumerable<ProdutoServicoEmpresaDto> ProdutosEmpresa { get; protected set; }


        /// <summary>
        /// Asks the service for the customer's movements containing the selected products and
        /// appends one row per result. The continuation hides the loader and moves all list work to
        /// the main thread; the reset below runs after the continuation finishes.
        /// </summary>
        private async Task AdicionarPorProduto()
        {
            await DadosSistema.GetService().Canal<IDevolucaoModuleService, Task<IEnumerable<ItemDevolucaoMovimentacaoDto>>>(service => service.ObterMovimentacoesPorProdutoDevolucao(PessoaReferencia, ProdutosEmpresa)).ContinueWith(task =>
            {
                LoaderProcessoService.EsconderLoader();
                // A failed call shows the exception and adds nothing.
                if (task.IsFaulted)
                {
                    ThreadPrincipal.Executar(() => HelperException.ShowLastException(task.Exception));
                    return;
                }

                ThreadPrincipal.Executar(() =>
                {
                    if (!task.Result.Any())
                    {
                        DialogoFactory.MostrarDialogoConfirma("Nenhuma movimentação pendente foi encontrada para o(s) produto(s) selecionado(s).");
                        return;
                    }

                    foreach (var item in task.Result)
                    {
                        // Skips a result whose movement and product reference are already present,
                        // so repeating the same selection adds no duplicates.
                        if (Itens.Existe(x => x.MovimentacaoReferencia == item.MovimentacaoReferencia && x.ProdutoServicoEmpresaReferencia == item.Item.ProdutoServicoEmpresaReferencia))
                            continue;

                        // The code prefers the barcode and falls back to the internal code. Unit
                        // price is TotalLiquido divided by Quantidade, with zero treated as one:
                        // 90 over 3 gives 30, while Quantidade 0 yields 90. The credit price uses
                        // Total the same way. Estoque fills both sale and returned stock, and the
                        // quantity to return starts at 0.
                        Itens.Adicionar(new ItemDevolvidoDavViewModel(item.Item.ProdutoServicoEmpresaReferencia,
                                                                       item.Item.ProdutoServico.Produto.CodigoBarras.IsNullOrEmpty() ? item.Item.ProdutoServico.CodigoInterno : item.Item.ProdutoServico.Produto.CodigoBarras,
                                                                       item.Item.ProdutoServico.Descricao,
                                                                       item.Item.UnidadeMedida.Sigla,
                                                                       item.Item.TotalLiquido / (item.Item.Quantidade == 0 ? 1 : item.Item.Quantidade),
                                                                       item.Item.Numero,
                                                                       item.Item.Estoque,
                                                                       item.Item.Estoque,
                                                                       0.0m,
                                                                       item.Item.Total / (item.Item.Quantidade == 0 ? 1 : item.Item.Quantidade),
                                                                       item.MovimentacaoNumero,
                                                                       item.MovimentacaoReferencia,
                                                                       false));
                    }

                    // Newest document numbers come first; then Dto.Itens and _itens are rebuilt
                    // from the visible rows.
                    Itens.OrdenarDescending(x => x.NumeroDocumento);
                    base.Dto.Itens = Itens.Itens.Select(y => y.ObterDto()).ToListEmptyWhenNull();
                    _itens = new Lista<ItemDevolvidoDavViewModel>();
                    _itens.Adicionar(Itens.Itens);
                    RaisePropertyChanged(() => Itens);
                });
            });

            // Clears the product selection, disabling the product add and freeing the movement
            // path.
            ProdutoDescricao = string.Empty;
            ProdutosEmpresa = new List<ProdutoServicoEmpresaDto>();
            RecuperarFoco();
            RaisePropertyChanged(() => TemItens);
        }

        /// <summary>
        /// Enabled only with products chosen and no movement selection pending, which keeps the two
        /// add paths exclusive.
        /// </summary>
        public bool PodeAdicionarPorProduto()
        {
            return !ProdutoDescricao.IsNullOrEmpty() && MovimentacaoDescricao.IsNullOrEmpty();
        }

        /// <summary>
        /// Disables removal when no row is passed.
        /// </summary>
        private bool PodeRemoverItem(ItemDevolvidoDavViewModel arg)
        {
            return arg.IsNotNull();
        }

        /// <summary>
        /// Removes the row from both lists so a later search does not restore it; Dto.Itens is not
        /// changed here.
        /// </summary>
        private void RemoverItem(ItemDevolvidoDavViewModel obj)
        {
            Itens.Remover(obj);
            _itens.Remover(obj);
        }

        #endregion

        #region MovimentacaoCommandParameter

        /// <summary>
        /// Rebuilt on each read and given PessoaDocumento, which is why customer changes re-raise
        /// it. The callback runs on a new thread whose delegate is async, so the finally block runs
        /// only after every awaited service call.
        /// </summary>
        public ISelecaoCommandParameter MovimentacaoCommandParameter
        {
            get
            {
                var parameter = new SelecaoCommandParameter<IEnumerable<MovimentacaoBaseDto>>("MovimentacaoSaidaListaView", dtos =>
                {
                    LoaderProcessoService.MostrarLoader("Processando...");
                    new System.Threading.Thread(async () =>
                    {
                        try
                        {
                            // These dialogs only warn; the actual filtering by customer and type
                            // happens in AdicionarMovimentacao.
                            if (dtos.Any(x => x.Pessoa.Id != PessoaReferencia))
                                DialogoFactory.MostrarDialogoConfirma("Apenas movimentações do cliente informado na devolução serão adicionadas.");

                            // Shows only when none of the selected movements is DAV or DAV-OS.
                            if (!dtos.Any(x => x.Tipo == TipoMovimentacao.Dav || x.Tipo == TipoMovimentacao.DavOs))
                                DialogoFactory.MostrarDialogoConfirma("Apenas movimentações do tipo DAV/DAV-OS serão adicionadas.");

                            // Starts a new selection, discarding movements chosen earlier.
                            Movimentacoes = new Lista<MovimentacaoDto>();
                            foreach (var dto in dtos)
                            {
                                // Reloads each movement through the service; a result that is not
                                // a MovimentacaoDto becomes null after the cast.
                                var dtoMovimentacao = await DadosSistema.GetService().Canal<IMovimentacaoSaidaModuleService, Task<MovimentacaoBaseDto>>(service => service.AtualizarDtoAsync(dto)) as MovimentacaoDto;
                                AdicionarMovimentacao(dtoMovimentacao);
                            }
                        }
                        finally
                        {
                            LoaderProcessoService.EsconderLoader();
                            // Summary text: two or more movements give a count, one gives its
                            // ToText, and none gives empty, which keeps
                            // AdicionarMovimentacoesCommand disabled.
                            MovimentacaoDescricao = Movimentacoes?.Itens?.Count > 1 ? $"{Movimentacoes?.Itens?.Count} Movimentações selecionada(s)" : Movimentacoes?.Itens?.FirstOrDefault()?.ToText ?? string.Empty;
                            RecuperarFoco();
                        }

                    }).Start();
                });

                parameter.AdicionarParametro(nameof(PessoaDocumento), PessoaDocumento);
                return parameter;
            }
        }

        /// <summary>
        /// Movements waiting for AdicionarPorMovimentacao; filled only through
        /// AdicionarMovimentacao.
        /// </summary>
        public Lista<MovimentacaoDto> Movimentacoes { get => GetProperty(() => Movimentacoes); set => SetProperty(() => Movimentacoes, value); }

        /// <summary>
        /// Mirror of PodeAdicionarPorProduto: enabled only with movements chosen and no product
        /// selection pending.
        /// </summary>
        public bool PodeAdicionarPorMovimentacao()
        {
            return !MovimentacaoDescricao.IsNullOrEmpty() && ProdutoDescricao.IsNullOrEmpty();
        }

        /// <summary>
        /// Loads the available balances for the selected movements, sending Dto.Id along with the
        /// movement ids. Then it adds one row per non-service, non-cancelled item that has a
        /// balance.
        /// </summary>
        private async Task AdicionarPorMovimentacao()
        {

            IEnumerable<ItemDevolucaoDto> saldos;
            try
            {
                // Any service failure shows the exception and leaves the lists untouched.
                saldos = await DadosSistema.GetService().Canal<IDevolucaoModuleService, Task<IEnumerable<ItemDevolucaoDto>>>(service => service.ObterSaldoItensDevolucao(Movimentacoes.Itens.Select(x => x.Id).ToList(), Dto.Id));
                saldos = saldos.ToListEmptyWhenNull();
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
                return;
            }

            // Only a warning; the loop still runs and adds nothing, since every item lacks a
            // balance.
            if (!saldos.Any())
                DialogoFactory.MostrarDialogoConfirma("As movimentações selecionadas não possuem produtos com saldo disponível para devolução.");

            foreach (var movimentacao in Movimentacoes.Itens)
            {
                // Each movement has its own try, so one failing movement does not stop the rest.
                try
                {
                    // The balance is matched by movement id and item number, and items without a
                    // balance are dropped. Prices follow the same rule as in AdicionarPorProduto,
                    // and the balance fills both stock arguments.
                    Itens.Adicionar(movimentacao.Itens.Where(y => !y.ProdutoServico.IsServico && !y.Cancelado).Select(item => new
                    {
                        Item = item,
                        Saldo = saldos.FirstOrDefault(x => x.MovimentacaoReferencia == movimentacao.Id && x.NumeroItem == item.Numero)?.Estoque
                    })
                        .Where(x => x.Saldo.IsNotNull()).Select(x => new ItemDevolvidoDavViewModel(x.Item.ProdutoServicoEmpresaReferencia,
                                                                                                     x.Item.ProdutoServico.Produto.CodigoBarras.IsNullOrEmpty() ? x.Item.ProdutoServico.CodigoInterno : x.Item.ProdutoServico.Produto.CodigoBarras,
                                                                                                     x.Item.ProdutoServico.Descricao,
                                                                                                     x.Item.UnidadeMedida.Sigla,
                                                                                                     x.Item.TotalLiquido / (x.Item.Quantidade == 0 ? 1 : x.Item.Quantidade),
                                                                                                     x.Item.Numero,
                                                                                                     x.Saldo,
                                                                                                     x.Saldo,
                                                                                                     0.0m,
                                                                                                     x.Item.Total / (x.Item.Quantidade == 0 ? 1 : x.Item.Quantidade),
                                                                                                     movimentacao.Numero,
                                                                                                     movimentacao.Id,
                                                                                                     false)));

                    // Re-sorted, and _itens rebuilt, after each movement rather than once at the
                    // end.
                    Itens.OrdenarDescending(x => x.NumeroDocumento);
                    _itens = new Lista<ItemDevolvidoDavViewModel>();
                    _itens.Adicionar(Itens.Itens);
                    RaisePropertyChanged(() => Itens);
                }
                catch (Exception e)
                {
                    HelperException.ShowLastException(e);
                }
            }

            // Dto.Itens is rebuilt once from every visible row, whether or not a movement failed.
            Dto.Itens = Itens.Itens.Select(item => item.ObterDto()).ToListEmptyWhenNull();

            // Clears the pending selection, re-enabling the product path.
            Movimentacoes = new Lista<MovimentacaoDto>();
            MovimentacaoDescricao = string.Empty;
            RecuperarFoco();
            RaisePropertyChanged(() => TemItens);
        }

        /// <summary>
        /// Called from the selection thread and runs on the main thread. It silently drops
        /// movements of another customer or of a non-DAV type, and shows a message for a movement
        /// whose number already appears in Itens.
        /// </summary>
        private void AdicionarMovimentacao(MovimentacaoDto movimentacao)
        {
            ThreadPrincipal.Executar(() =>
            {
                if (PessoaReferencia != movimentacao.Pessoa.Id)
                    return;

                if (movimentacao.Tipo != TipoMovimentacao.Dav && movimentacao.Tipo != TipoMovimentacao.DavOs)
                    return;

                // The duplicate check uses NumeroDocumento only, against rows already loaded.
                if (Itens.Existe(x => x.NumeroDocumento == movimentacao.Numero))
                {
                    DialogoFactory.MostrarDialogoConfirma($"Movimentação do tipo {movimentacao.Tipo.RetornarDescricao()}, número {movimentacao.Numero}, já foi adicionada.");
                    return;
                }

                Movimentacoes.Adicionar(movimentacao);
                RaisePropertyChanged(() => Movimentacoes);
                RaisePropertyChanged(nameof(MovimentacaoDescricao));
                RecuperarFoco();
            });
        }

        #endregion


        /// <summary>
        /// Visible, filtered rows; the ValidAttribute message appears when the list is empty.
        /// </summary>
        [ValidAttribute(ErrorMessage = "A lista deve conter itens.")]
        public Lista<ItemDevolvidoDavViewModel> Itens { get => GetProperty(() => Itens); set => SetProperty(() => Itens, value); }
        public string MovimentacaoDescricao { get => GetProperty(() => MovimentacaoDescricao); set => SetProperty(() => MovimentacaoDescricao, value); }
        /// <summary>
        /// Requires at least one row with QuantidadeDevolver above zero; an empty list is invalid.
        /// </summary>
        public override bool Valido => Itens.Itens.Any() ? Itens.Itens.Any(x => x.QuantidadeDevolver > 0) : false;
        /// <summary>
        /// Sums only the visible rows, so an active filter narrows the total.
        /// </summary>
        public decimal Total => Itens.Itens.Sum(x => x.Total);
        public bool TemItens => Itens.Itens.Any();

        /// <summary>
        /// Loads an existing return: customer fields come from Dto, and each saved item becomes one
        /// row with Estoque.Quantidade as both returned stock quantity and starting quantity to
        /// return.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            Movimentacoes = new Lista<MovimentacaoDto>();
            base.Ativo = Dto.Ativo;
            PessoaNome = Dto.PessoaNome;
            PessoaDocumento = Dto.PessoaDocumento;
            PessoaReferencia = Dto.PessoaReferencia;
            Itens = new Lista<ItemDevolvidoDavViewModel>();
            Itens.Adicionar(Dto.Itens.Select(itemDevolvido => new ItemDevolvidoDavViewModel(itemDevolvido.ProdutoServicoEmpresaReferencia,
                                                                                             itemDevolvido.Codigo,
                                                                                             itemDevolvido.Descricao,
                                                                                             itemDevolvido.Unidade,
                                                                                             itemDevolvido.PrecoUnitario,
                                                                                             itemDevolvido.NumeroItem,
                                                                                             itemDevolvido.EstoqueVenda,
                                                                                             itemDevolvido.Estoque,
                                                                                             itemDevolvido.Estoque.Quantidade,
                                                                                             itemDevolvido.PrecoUnitarioGerarCredito,
                                                                                             itemDevolvido.NumeroDocumento,
                                                                                             itemDevolvido.MovimentacaoReferencia,
                                                                                             itemDevolvido.Cancelado)));

            Itens.OrdenarDescending(x => x.NumeroDocumento);
            _itens = new Lista<ItemDevolvidoDavViewModel>();
            // _itens gets a deep copy through NClone, so its rows are separate objects from the
            // visible ones; PesquisarItens keeps them aligned by copying quantities across.
            _itens.Adicionar(NClone.Clone.ObjectGraph(Itens.Itens));

            RaisePropertiesChanged(() => Itens, () => MovimentacaoDescricao, () => NFeDevolucaoGerada, () => TemItens);
        }

        public override void ProjectedAsListaViewModel()
        {
            //vazio
        }

        /// <summary>
        /// Ignores any dto that is not a DevolucaoDto.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            if (!(dto is DevolucaoDto))
                return;

            var ret = dto as DevolucaoDto;

            // Clearing the filter first syncs entered quantities and makes Itens hold every row,
            // so hidden rows are not left out of the save.
            InformacaoPesquisa = string.Empty;
            PesquisarItens();

            ret.PessoaNome = PessoaNome;
            ret.PessoaReferencia = PessoaReferencia;
            // One entry per row with a quantity, so a movement repeats once for each of its
            // returned items.
            ret.MovimentacoesReferencia = Itens.Itens.Where(x => x.QuantidadeDevolver > 0).Select(x => x.MovimentacaoReferencia);
            ret.MovimentacaoDescricao = MovimentacaoDescricao;
            // Rows with a zero quantity are not saved.
            ret.Itens = Itens.Itens.Where(x => x.QuantidadeDevolver > 0).Select(item => item.ObterDto()).ToListEmptyWhenNull();
        }

        #region commandos

        public ICommand<ItemDevolvidoDavViewModel> RemoverItemCommand { get; set; }

        public ICommand AdicionarProdutosCommand { get; set; }

        public ICommand AdicionarMovimentacoesCommand { get; set; }

        public ICommand RemoverProdutoCommand { get; set; }

        public ICommand RemoverMovimentacaoCommand { get; set; }

        /// <summary>
        /// Get-only, assigned once in the constructor.
        /// </summary>
        public ICommand PesquisarCommand { get; }

        public ICommand LimparCommand { get; }

        #endregion
    }
}
