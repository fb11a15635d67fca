/*
 * Backs the per-seller goals tab: it holds the filter lists, the result rows and the print
 * settings for the grid and chart. ProjectedAsViewModel fills the filters and picks their
 * defaults, and the search command reads the selected filters and runs the fetch callback supplied
 * by the form on a background thread. That callback ends in SetarMetas, which replaces the rows on
 * the main thread and shows the print buttons only when rows exist. Grid printing goes through the
 * injected report service and chart printing through the system chart print service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.OrigensPesquisaMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Metas.ViewModels
{
    public class MetaPorVendedorViewModel : ViewModelDtoBase<IEnumerable<PessoaDto>>, IViewModelImprimirGrid, IViewModelImprimir
    {
        /// <summary>
        /// Fetch callback supplied by the owner form; it takes the month/year base, origin code,
        /// situation code and calculation base, in that order.
        /// </summary>
        private readonly Action<DateTime, int, int, BaseCalculoComissao> _pesquisar;
        private readonly IImpressaoRelatorioService _impressaoRelatorioService;

        public MetaPorVendedorViewModel() { }

        public MetaPorVendedorViewModel(Action<DateTime, int, int, BaseCalculoComissao> pesquisar,
                                        IImpressaoRelatorioService impressaoRelatorioService)
            : base(null)
        {
            _pesquisar = pesquisar;
            _impressaoRelatorioService = impressaoRelatorioService;
            // Created here because SetarMetas clears and refills this same list rather than
            // replacing it.
            Itens = new Lista<ItensMovimentadosPorVendedorMetaDto>();
            PesquisarMetasCommand = new DelegateCommand(PesquisarMetasVendedor);
            ImprimirGraficoCommand = new DelegateCommand<object>(ImprimirGrafico);
            ImprimirGridCommand = new DelegateCommand<object>(ImprimirGrid);
        }

        public DateTime MesAnoBase
        {
            get { return GetProperty<DateTime>(() => MesAnoBase); }
            set { SetProperty(() => MesAnoBase, value); }
        }

        public Lista<CodigoDescricaoDto> Origens
        {
            get { return GetProperty<Lista<CodigoDescricaoDto>>(() => Origens); }
            set { SetProperty(() => Origens, value); }
        }

        public Lista<CodigoDescricaoDto> Situacoes
        {
            get { return GetProperty<Lista<CodigoDescricaoDto>>(() => Situacoes); }
            set { SetProperty(() => Situacoes, value); }
        }

        public Lista<ItensMovimentadosPorVendedorMetaDto> Itens
        {
            get { return GetProperty<Lista<ItensMovimentadosPorVendedorMetaDto>>(() => Itens); }
            set { SetProperty(() => Itens, value); }
        }

        public Lista<KeyValuePair<string, BaseCalculoComissao>> TipoBaseCalculo
        {
            get { return GetProperty<Lista<KeyValuePair<string, BaseCalculoComissao>>>(() => TipoBaseCalculo); }
            set { SetProperty(() => TipoBaseCalculo, value); }
        }

        private void PesquisarMetasVendedor()
        {
            LoaderProcessoService.MostrarLoader("Processando...");
            new System.Threading.Thread(() =>
            {
                try
                {
                    // Runs off the UI thread and reads Origens, Situacoes and TipoBaseCalculo,
                    // which exist only after ProjectedAsViewModel has run; a missing list or
                    // selection throws here, and the catch shows the error on the main thread.
                    _pesquisar(MesAnoBase, Origens.ItemSelecionado.Codigo, Situacoes.ItemSelecionado.Codigo,
                                TipoBaseCalculo.ItemSelecionado.Value);
                }
                catch (Exception e)
                {
                    ThreadPrincipal.Executar(() =>
                    {
                        HelperException.ShowLastException(e);
                    });
                }
                finally
                {
                    // Hidden on the main thread inside finally, so the loader closes after both
                    // success and failure.
                    ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);
                }
            }).Start();

        }

        public override void ProjectedAsViewModel()
        {
            // Defaults to the current month; SubTituloRelatorio is derived from this value.
            MesAnoBase = DateTime.Now;
            var OrigensPesquisa = OrigensPesquisaMovimentacao.ObterPorSistema(
                OrigensPesquisaMovimentacao.Obter<IOrigemSaida>(),
                DadosSistema.Sistema.Tipo, DadosSistema.HabilitadoMEI);
            Origens = new Lista<CodigoDescricaoDto>();
            Origens.Adicionar(
                OrigensPesquisa.Select(item => new CodigoDescricaoDto
                {
                    Codigo = item.Codigo,
                    Descricao = item.Descricao
                }));
            // Origin 101 is appended after the filtered origins and selected by default, matching
            // the code the form sends on its first load.
            Origens.Adicionar(new CodigoDescricaoDto
            {
                Codigo = 101,
                Descricao = "Todos os documentos fiscais de saída"
            });
            Origens.Posicionar(x => x.Codigo.Equals(101));

            var situacoes = SituacoesMovimentacao.Dados;
            Situacoes = new Lista<CodigoDescricaoDto>();
            Situacoes.Adicionar(situacoes.Select(item => new CodigoDescricaoDto
            {
                Codigo = item.Codigo,
                Descricao = item.Descricao
            }));
            // Situation 2 is the default selection, the same code the form's initial load sends.
            Situacoes.Posicionar(x => x.Codigo.Equals(2));

            TipoBaseCalculo = new Lista<KeyValuePair<string, BaseCalculoComissao>>();
            TipoBaseCalculo.Adicionar(HelperEnum.ObterParDeValores<BaseCalculoComissao>());
            // Compares the enum by its integer value to select the gross base by default.
            TipoBaseCalculo.Posicionar(x => (int)x.Value == (int)BaseCalculoComissao.Bruto);
        }

        public void SetarMetas(IEnumerable<ItensMovimentadosPorVendedorMetaDto> movimentacoes)
        {
            ThreadPrincipal.Executar(() =>
            {
                // Marshalled because the callback runs on a worker thread; the list is cleared and
                // refilled, so the same list instance is kept.
                Itens.Limpar();
                Itens.Adicionar(movimentacoes);
                // Both print buttons show only when at least one row arrived; an empty result
                // hides them.
                ImprimirGridVisivel = Itens.Itens.Any();
                ImprimirGraficoVisivel = Itens.Itens.Any();
            });
        }

        public void ImprimirGrid(object obj)
        {
            // Passes this view model as the grid source, together with the command parameter cast
            // to FrameworkElement, which is null when the parameter is anything else.
            _impressaoRelatorioService.ImprimirRelatorioComGridControl(this, obj as FrameworkElement);
        }

        public string Titulo
        {
            get { return "Metas por vendedor"; }
        }

        public string SubTitulo
        {
            get { return string.Empty; }
        }

        public string TagProperty
        {
            get { return "MetaGridControl"; }
        }

        public string TituloRelatorio
        {
            get { return "Metas por vendedor"; }
        }

        public string SubTituloRelatorio
        {
            // The month description from HelperDateTime followed by the year, as "<month> de
            // <year>", so it follows the selected MesAnoBase.
            get { return string.Format("{0} de {1}", HelperDateTime.ObterDescricaoMes(MesAnoBase.Month), MesAnoBase.Year); }
        }

        public bool Retrato
        {
            get { return true; }
        }

        public bool ImprimirGridVisivel
        {
            get { return GetProperty<bool>(() => ImprimirGridVisivel); }
            set { SetProperty(() => ImprimirGridVisivel, value); }
        }

        public string TagGrafico
        {
            get
            {
                return "TagGrafico";
            }
        }

        public string TituloGrafico
        {
            get
            {
                return "";
            }
        }

        private void ImprimirGrafico(object obj)
        {
            // Sends the command parameter, TagGrafico and the empty TituloGrafico to the system
            // chart print service.
            DadosSistema.GetImpressaoGraficoService().ImprimirGrafico(obj, TagGrafico, TituloGrafico);
        }

        public bool ImprimirGraficoVisivel
        {
            get
            {
                return GetProperty<bool>(() => ImprimirGraficoVisivel);
            }
            set
            {
                SetProperty(() => ImprimirGraficoVisivel, value);
            }
        }

        public ICommand ImprimirGraficoCommand { get; set; }

        public ICommand ImprimirGridCommand { get; set; }

        public ICommand PesquisarMetasCommand { get; set; }
    }
}
