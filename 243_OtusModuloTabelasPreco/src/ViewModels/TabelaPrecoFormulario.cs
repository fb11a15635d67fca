/*
 * Builds a price-table edit form around a TabelaPrecoDto, with a main tab plus one auxiliary items
 * tab chosen by the item type. When the type is TABELA, the items tab is backed by
 * TabelaPrecoItensViewModel and follows operation-type changes from the main view model. Any other
 * type gets a selected-items tab. Changing the selected tab hands ViewModelLista an async action
 * typed for the selected-items view model, which reloads the table's selected items from the
 * module service. Dispose detaches the handlers added here.
 */
using System;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.TabelasPreco.ViewModels
{
    public class TabelaPrecoFormulario : FormularioEntity<TabelaPrecoDto>
    {
        private readonly IWService _service;
        public readonly TabelaPrecoViewModel ViewModel;
        public ViewModelDtoBase<TabelaPrecoDto> ViewModelLista;

        public TabelaPrecoFormulario(TabelaPrecoDto dto, IWService service) : base(dto)
        {
            _service = service;
            this.ViewModel = new TabelaPrecoViewModel(Dto);
            AdicionarProjetarAbas(new TabelaPrecoAbaViewModel(ViewModel));

            ViewModel.TiposItensTabelaPreco.AlterouItemSelecionadoEvent += TiposItensTabelaPrecoOnAlterouItemSelecionadoEvent;
            // Running the handler once with the current selection creates the items tab and sets
            // ViewModelLista before the form is used, so tab changes never see it unset.
            TiposItensTabelaPrecoOnAlterouItemSelecionadoEvent(ViewModel.TiposItensTabelaPreco, ViewModel.TiposItensTabelaPreco.ItemSelecionado);

            AlterouAbaSelecionadaEvent += OnAlterouAbaSelecionadaEvent;
        }

        private void OnAlterouAbaSelecionadaEvent(object sender, IAbaViewModelBase abaViewModelBase)
        {
            this.ViewModelLista.ToDo<TabelaPrecoItensSelecionadosViewModel>(async aba =>
            {
                ThreadPrincipal.Executar(() =>
                {
                    LoaderProcessoService.MostrarLoader("Processando...");
                });
                // Copies the main tab's description and commission into the items tab's DTO, so
                // edits made before switching tabs show up there.
                aba.Dto.Descricao = ViewModel.Descricao;
                aba.Dto.PercentualComissao = ViewModel.PercentualComissao;
                // The continuation can run off the UI thread, so every change to the tab and to
                // the loader is marshalled through ThreadPrincipal.Executar.
                await DadosSistema.GetService().Canal((ITabelaPrecoModuleService service) => service.ObterItensSelecionadosTabelaPreco(ViewModel.Dto.Id))
                .ContinueWith((task) =>
                {
                    if (task.IsFaulted)
                    {
                        HelperException.ShowLastException(task.Exception);
                    }

                    ThreadPrincipal.Executar(() =>
                    {
                        aba.Itens?.Limpar();
                        // Filtering stays off while the lists are cleared and refilled. It is
                        // turned back on only after all three collections hold the new result.
                        aba.PodePesquisarFiltro = false;
                        aba.SetarItens(Enumerable.Empty<ItemTabelaPrecoPesquisaDto>());
                        aba.ItensTabelaPreco?.Limpar();
                        aba.Itens.Adicionar(task.Result);
                        aba.SetarItens(task.Result);
                        // Each copy keeps only the price, reference price, operation type and item
                        // commission from the search result.
                        aba.ItensTabelaPreco.Adicionar(task.Result.Select(x => new ItemTabelaPrecoDto
                        {
                            Preco = x.Preco,
                            PrecoReferencia = x.PrecoReferencia,
                            TipoOperacao = x.TipoOperacao, 
                            PercentualComissaoItem = x.PercentualComissaoItem
                        }));
                        aba.PodePesquisarFiltro = true;
                    });

                    // Hidden in its own dispatch, queued after the refill.
                    ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);
                });
            });
        }

        private void TiposItensTabelaPrecoOnAlterouItemSelecionadoEvent(object sender, System.Collections.Generic.KeyValuePair<string, TipoItensTabelaPreco> keyValuePair)
        {
            // Every auxiliary tab is removed first, so only one items tab exists at a time. The
            // loop runs over a list built before any tab is removed.
            foreach (var abaAuxiliarViewModelBase in this.Abas.OfType<AbaAuxiliarViewModelBase>().ToListEmptyWhenNull())
            {
                RemoverAba(abaAuxiliarViewModelBase);
            }

            if (keyValuePair.Value == TipoItensTabelaPreco.TABELA)
            {
                ViewModelLista = new TabelaPrecoItensViewModel(_service, Dto);
                AdicionarProjetarAbas(new TabelaPrecoItensAbaViewModel(this.ViewModelLista));
                // Lets operation-type changes in the main tab reach the items view model. Dispose
                // removes this handler.
                ViewModel.AlterouTipoOperacaoEvent += this.ViewModelLista.To<TabelaPrecoItensViewModel>().ViewModelOnAlterouTipoOperacaoEvent;
                return;
            }

            ViewModelLista = new TabelaPrecoItensSelecionadosViewModel(_service, Dto);
            AdicionarProjetarAbas(new TabelaPrecoItensSelecionadosAbaViewModel(this.ViewModelLista));
        }

        public override void Dispose()
        {
            // Only the TABELA variant subscribed to AlterouTipoOperacaoEvent, so only it is
            // unsubscribed.
            if (ViewModelLista.IsNotNull()
                && ViewModelLista.Is<TabelaPrecoItensViewModel>())
            {
                ViewModel.AlterouTipoOperacaoEvent -= this.ViewModelLista.To<TabelaPrecoItensViewModel>().ViewModelOnAlterouTipoOperacaoEvent;
            }
            AlterouAbaSelecionadaEvent -= OnAlterouAbaSelecionadaEvent;
            base.Dispose();
        }
    }

    /// <summary>
    /// Items tab for the TABELA type. It differs from the selected-items tab only by its title.
    /// </summary>
    public class TabelaPrecoItensAbaViewModel : AbaAuxiliarViewModelBase
    {
        public TabelaPrecoItensAbaViewModel(IViewModelDtoBase viewModel)
            : base("ITENS", "Pesquisa e alteração de preço", viewModel)
        {
        }
    }

    /// <summary>
    /// Items tab used for every type other than TABELA.
    /// </summary>
    public class TabelaPrecoItensSelecionadosAbaViewModel : AbaAuxiliarViewModelBase
    {
        public TabelaPrecoItensSelecionadosAbaViewModel(IViewModelDtoBase viewModel)
            : base("ITENS SELECIONADOS", "Pesquisa e alteração de preço", viewModel)
        {
        }
    }
}
