/*
 * Products tab of an e-commerce synchronization. It lists Dto.Produtos as
 * ProdutoEcommerceViewModel items and lets the user add products through a filtered server search,
 * remove one or all, search by description, and apply or clear a price table. Dto.Produtos is the
 * stored collection and Produtos is the on-screen list built from it. Edits go through
 * AlterarItensDto, which writes the collection back and notifies Produtos and TotalItens. Server
 * calls go through IWService.Canal, with a loader shown around them and results handled inside
 * ThreadPrincipal.Executar. ProjectedAsViewModel must run before the can-execute checks, since
 * those read Produtos, TabelaPreco and TipoFiltro.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.SincronizacoesEcommerce;
using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Filtros;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace Otus.Modulo.SincronizacoesEcommerce.ViewModels
{
    public class SincronizacaoEcommerceProdutosViewModel : Otus.Infraestrutura.ViewModels.ViewModelDtoBase<SincronizacaoEcommerceDto>
    {
        private readonly IWService _service;

        public SincronizacaoEcommerceProdutosViewModel(SincronizacaoEcommerceDto dto, IWService service) : base(dto)
        {
            _service = service;

            RemoverTabelaPrecoCommand = new DelegateCommand(RemoverTabelaPreco, PodeRemoverTabelaPreco);
            RemoverCommand = new DelegateCommand<object>(Remover, PodeRemover);
            RemoverTudoCommand = new DelegateCommand(RemoverTudo, PodeRemoverTudo);
            AdicionarCommand = new AsyncCommand(Adicionar, PodeAdicionar);
            PesquisarCommand = new DelegateCommand(PesquisarItens, PodePesquisarItens);
        }

        private bool PodeRemoverTudo()
        {
            return Produtos.PossuiItemSelecionado;
        }

        private void RemoverTabelaPreco()
        {
            // A TabelaPrecoDtoNull stands for no price table, so clearing the table follows the
            // same confirm-and-reprice path as choosing a new one.
            PreencherTabelaPreco(new TabelaPrecoDtoNull());
        }

        private void PreencherTabelaPreco(TabelaPrecoDto tabelaPrecoDto)
        {
            // The table is stored before any check, so with an empty list, or when the user
            // answers No, the new table stays selected but no price changes.
            TabelaPreco = tabelaPrecoDto;

            if (!Produtos.Itens.Any())
            {
                return;
            }

            var tipoAcao = tabelaPrecoDto.Is<TabelaPrecoDtoNull>() ? "remover" : "alterar";
            var mensagem = $"Deseja {tipoAcao} a tabela de preço de todos os produtos?";

            var resultado = DialogoFactory.MostrarDialogoSimNao(mensagem, false);

            if (resultado != MessageBoxResult.Yes)
            {
                return;
            }

            ObterPrecos();
        }

        private void ObterPrecos()
        {
            // The loader is shown here and hidden only inside the continuation, on both the
            // failure and the success path.
            ThreadPrincipal.Executar(() => LoaderProcessoService.MostrarLoader($"Atualizando preços..."));

            // Sends the reference of every listed product plus the current table's Id; the reply
            // maps product reference to price.
            _service.Canal<ISincronizacaoEcommerceModuleService, Task<IDictionary<string, decimal>>>(service => service.ObterPrecos(Produtos.Itens.Select(x => x.Dto.ProdutoEmpresaReferencia), TabelaPreco.Id))
                .ContinueWith(task =>
                {
                    ThreadPrincipal.Executar(() =>
                    {
                        LoaderProcessoService.EsconderLoader();

                        // On failure no product is touched, but TabelaPreco keeps the value
                        // PreencherTabelaPreco already set.
                        if (task.IsFaulted)
                        {
                            HelperException.ShowLastException(task.Exception, "", false, false);
                            return;
                        }

                        foreach (var viewModel in Produtos.Itens)
                        {
                            viewModel.Dto.TabelaPrecoDescricao = TabelaPreco.Descricao;
                            viewModel.Dto.TabelaPrecoReferencia = TabelaPreco.Id;
                            // FirstOrDefault returns a default pair when no key matches, so a
                            // product missing from the reply gets a PrecoPromocional of 0.
                            viewModel.Dto.PrecoPromocional = task.Result.FirstOrDefault(x => x.Key.Equals(viewModel.Dto.ProdutoEmpresaReferencia)).Value;
                        }

                        // The item DTOs were changed in place rather than the list itself, so the
                        // Produtos notification is raised explicitly.
                        RaisePropertyChanged(() => Produtos);

                        Produtos.PosicionarNoPrimeiro();
                    });
                });
        }

        private bool PodeRemoverTabelaPreco()
        {
            return TabelaPreco.IsNot<TabelaPrecoDtoNull>();
        }

        public ISelecaoCommandParameter TabelaPrecoCommandParameter
        {
            // A new parameter is built on each read; it names the list view to open and routes the
            // picked TabelaPrecoDto to PreencherTabelaPreco.
            get { return new SelecaoCommandParameter<TabelaPrecoDto>("TabelaPrecoListaView", PreencherTabelaPreco, true); }
        }

        /// <summary>
        /// Receives a DTO back from a product's sheet. The listed item with the same
        /// ProdutoEmpresaReferencia is replaced by a fresh view model, then Dto.Produtos is rebuilt
        /// from the items currently in the on-screen list. Errors are shown, not thrown.
        /// </summary>
        public void CallbackFicha(ProdutoSincronizacaoEcommerceDto dto)
        {
            try
            {
                Produtos.Substituir(x => x.Dto.ProdutoEmpresaReferencia.Equals(dto.ProdutoEmpresaReferencia), Criar(dto));

                AlterarItensDto(Produtos.Itens.Select(x => x.Dto));
            }
            catch (Exception exception)
            {
                HelperException.ShowLastException(exception, "", false, false);
            }
        }

        private void Remover(object obj)
        {
            var item = obj as ProdutoEcommerceViewModel;

            var mensagem = $"Deseja remover o item '{item.Dto.ProdutoEmpresaDescricao}'?";

            var resultado = DialogoFactory.MostrarDialogoSimNao(mensagem, false);

            if (resultado != MessageBoxResult.Yes)
            {
                return;
            }

            //remove a ficha presente no dto
            AlterarItensDto(new List<ProdutoSincronizacaoEcommerceDto>(Dto.Produtos.Where(x => x.ProdutoEmpresaReferencia != item.Dto.ProdutoEmpresaReferencia)));

            //remove o item da lista em tela
            Produtos.Remover(item);

            // Clearing the search rebuilds the on-screen list from the updated Dto.Produtos, so
            // any active search text is dropped after a removal.
            LimparPesquisa();
        }

        /// <summary>
        /// With the text emptied, PesquisarItens lists every stored product and selects the last
        /// one.
        /// </summary>
        private void LimparPesquisa()
        {
            InformacaoPesquisa = string.Empty;

            PesquisarItens();

            RaisePropertyChanged(() => Produtos);
        }

        private void RemoverTudo()
        {
            var resultado = DialogoFactory.MostrarDialogoSimNao($"Deseja remover todos os itens?", false);

            if (resultado != MessageBoxResult.Yes)
            {
                return;
            }

            // The new empty list makes the next line store an empty collection, so TotalItens
            // becomes 0.
            Produtos = new Lista<ProdutoEcommerceViewModel>();
            AlterarItensDto(new List<ProdutoSincronizacaoEcommerceDto>(Produtos.Itens.Select(x => x.Dto)));
            LimparPesquisa();
        }

        private bool PodeRemover(object arg)
        {
            return arg is ProdutoEcommerceViewModel;
        }

        private async Task Adicionar()
        {
            LoaderProcessoService.MostrarLoader($"Processando...");

            var filtro = new FiltroSincronizacaoEcommerceDto
            {
                CodigoFiltro = TipoFiltro.ItemSelecionado.Codigo,
                ReferenciaFiltro = TipoFiltro.Filtros.Itens.Select(x => x.Referencia),
                TabelaPrecoReferencia = TabelaPreco.Id
            };

            await _service.Canal<ISincronizacaoEcommerceModuleService, Task<ResultadoPesquisaDto>>(service => service.PesquisarProdutosSincronizacaoEcommerce(filtro)).ContinueWith(task =>
            {
                ThreadPrincipal.Executar(() =>
                {
                    LoaderProcessoService.EsconderLoader();

                    if (task.IsFaulted)
                    {
                        HelperException.ShowLastException(task.Exception,"",false, false);
                        return;
                    }

                    var resultado = task.Result;
                    // Server errors become a mutable list, empty when null, so duplicate messages
                    // can be appended to it.
                    var erros = resultado.Erros.ToListEmptyWhenNull();

                    foreach (var produtoSincronizacaoEcommerceDto in resultado.Produtos)
                    {
                        // Duplicates are matched by ProdutoEmpresaReferencia against the on-screen
                        // list. For example, if A is listed and the reply holds A and B, only B is
                        // added and A is reported as already in the list.
                        if (Produtos.Existe(x => x.Dto.ProdutoEmpresaReferencia.Equals(produtoSincronizacaoEcommerceDto.ProdutoEmpresaReferencia)))
                        {
                            erros.Add($"- {produtoSincronizacaoEcommerceDto.ProdutoEmpresaDescricao}: Já existe na lista.");
                            continue;
                        }

                        Produtos.Adicionar(Criar(produtoSincronizacaoEcommerceDto));
                        // Dto.Produtos is rewritten from the on-screen list after each added
                        // product, so it and TotalItens track the additions.
                        AlterarItensDto(new List<ProdutoSincronizacaoEcommerceDto>(Produtos.Itens.Select(x => x.Dto)));
                    }

                    // Errors and warnings appear in two separate dialogs, errors first, one
                    // message per line.
                    if (erros.Any())
                    {
                        DialogoFactory.MostrarDialogoConfirma(string.Join(Environment.NewLine, erros), false, HorizontalAlignment.Left);
                    }

                    if (resultado.Avisos.Any())
                    {
                        DialogoFactory.MostrarDialogoConfirma(string.Join(Environment.NewLine, resultado.Avisos), false, HorizontalAlignment.Left);
                    }

                    // Filters are cleared after every successful call, even one that added
                    // nothing.
                    TipoFiltro.LimparFiltros();
                    RaisePropertyChanged(() => Produtos);
                });
            });
        }

        private bool PodeAdicionar()
        {
            // Any exception while reading the filter state counts as not ready, so the command
            // stays disabled instead of throwing.
            try
            {
                return TipoFiltro?.Filtros != null
                       && TipoFiltro.PossuiItemSelecionado
                       && TipoFiltro.Filtros.Numero > 0;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public TabelaPrecoDto TabelaPreco
        {
            get { return GetProperty(() => TabelaPreco); }
            set { SetProperty(() => TabelaPreco, value); }
        }

        public FiltroComboBoxViewModel TipoFiltro
        {
            get { return GetProperty(() => TipoFiltro); }
            set { SetProperty(() => TipoFiltro, value); }
        }

        [Valid]
        public Lista<ProdutoEcommerceViewModel> Produtos
        {
            get { return GetProperty(() => Produtos); }
            set { SetProperty(() => Produtos, value); }
        }

        public string InformacaoPesquisa
        {
            get { return GetProperty(() => InformacaoPesquisa); }
            set { SetProperty(() => InformacaoPesquisa, value); }
        }


        private void PesquisarItens()
        {
            // Search text and descriptions are both stripped of diacritics and lower-cased, so
            // matching ignores accents and case; null text becomes empty.
            var informacao = InformacaoPesquisa.ToStringEmptyWhenNull().RemoveDiacritics().ToLower();

            Produtos.Limpar();

            // A product is kept when its normalized description contains the text, so empty text
            // keeps every stored product.
            Produtos.Adicionar(Dto.Produtos.Where(x => x.ProdutoEmpresaDescricao.RemoveDiacritics().ToLower().StartsWith(informacao) | x.ProdutoEmpresaDescricao.RemoveDiacritics().ToLower().Contains(informacao)).Select(Criar));

            // With no search text the last item is selected; otherwise the first match is
            // selected.
            if (string.IsNullOrWhiteSpace(informacao))
            {
                Produtos.PosicionarNoUltimo();
                return;
            }

            Produtos.PosicionarNoPrimeiro();
        }

        private bool PodePesquisarItens()
        {
            return Dto.Produtos.Any();
        }

        protected void AlterarItensDto(IEnumerable<ProdutoSincronizacaoEcommerceDto> itensDto)
        {
            Dto.Produtos = itensDto;

            RaisePropertyChanged(() => Produtos);
            RaisePropertyChanged(() => TotalItens);
        }

        public override void ProjectedAsViewModel()
        {
            // Produtos is filled from the DTO with the first item selected, TabelaPreco starts as
            // the null-object and a new filter combo is created.
            Produtos = new Lista<ProdutoEcommerceViewModel>();
            Produtos.Adicionar(Dto.Produtos.Select(Criar));
            Produtos.PosicionarNoPrimeiro();
            TabelaPreco = new TabelaPrecoDtoNull();
            TipoFiltro = new FiltroComboBoxViewModel(false, true);
        }

        private ProdutoEcommerceViewModel Criar(ProdutoSincronizacaoEcommerceDto dto)
        {
            // Each item gets the service and CallbackFicha, so its own sheet can hand an edited
            // DTO back to this list.
            return new ProdutoEcommerceViewModel(dto, _service, CallbackFicha);
        }

        public override void ProjectedAsListaViewModel()
        {
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Only a SincronizacaoEcommerceDto target is updated. It first receives this tab's
            // Dto.Produtos and then goes through the base update; any other type is left
            // untouched.
            if (dto is SincronizacaoEcommerceDto sincronizacaoEcommerceDto)
            {
                sincronizacaoEcommerceDto.Produtos = base.Dto.Produtos;
                base.AtualizarDto(ref sincronizacaoEcommerceDto);
            }
        }

        /// <summary>
        /// Counts the stored products, not the on-screen list. For example, 10 stored products with
        /// a search showing 3 still give 10.
        /// </summary>
        public decimal TotalItens => Dto.Produtos.Count();

        public ICommand RemoverTabelaPrecoCommand { get; set; }
        public ICommand<object> RemoverCommand { get; set; }
        public ICommand AdicionarCommand { get; set; }
        public ICommand RemoverTudoCommand { get; set; }
        public ICommand PesquisarCommand { get; }

        public override void Dispose()
        {
            RemoverTabelaPrecoCommand = null;
            RemoverCommand = null;
            RemoverTudoCommand = null;
            AdicionarCommand = null;
            Produtos.Dispose();
            TipoFiltro.Filtros.Dispose();
            TipoFiltro.Dispose();
            base.Dispose();
        }
    }
}
