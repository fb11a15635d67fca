/*
 * View model for the per-salesperson goals screen. ProjectedAsViewModel fills the origin,
 * situation and calculation-base pick lists and sets their defaults. PesquisarMetasCommand then
 * runs the injected search delegate on a worker thread with the current selections. Results do not
 * come back from that call: the caller pushes them in through SetarMetas, which moves to the main
 * thread, refills Itens and shows or hides the print buttons. Printing goes through the injected
 * report service for the grid and the system chart service for the chart, and both read the title,
 * tag and orientation properties defined here.
 */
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
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;

namespace Otus.Modulo.RelacionamentoClientes.ViewModels
{
    public class MetaViewModel : ViewModelDtoBase<IEnumerable<PessoaDto>>, IViewModelImprimirGrid, IViewModelImprimir
    {
        /// <summary>
        /// Receives the base month, the selected origin code, the selected situation code and the
        /// calculation base; any results are delivered later through SetarMetas.
        /// </summary>
        private readonly Action<DateTime, int, int, BaseCalculoComissao> _pesquisar;
        private readonly IImpressaoRelatorioService _impressaoRelatorioService;

        /// <summary>
        /// Leaves the delegate, the report service, every list and every command null, so this
        /// instance cannot search or print.
        /// </summary>
        public MetaViewModel() { }

        public MetaViewModel(Action<DateTime, int, int, BaseCalculoComissao> pesquisar, IImpressaoRelatorioService impressaoRelatorioService) : base(Enumerable.Empty<PessoaDto>())
        {
            _pesquisar = pesquisar;
            _impressaoRelatorioService = impressaoRelatorioService;

            // Only Itens is created here, so SetarMetas has a list to clear; the filter lists are
            // created in ProjectedAsViewModel, which must therefore run before a search.
            Itens = new Lista<ItensMovimentadosPorVendedorMetaDto>();

            // The search can only be run while the shared form's Carregando flag is false.
            PesquisarMetasCommand = new DelegateCommand(PesquisarMetasVendedor, () => !RelacionamentoClienteFormulario.Carregando);
            ImprimirGraficoCommand = new DelegateCommand<object>(ImprimirGrafico);
            ImprimirGridCommand = new DelegateCommand<object>(ImprimirGrid);
        }

        public DateTime MesAnoBase
        {
            get { return GetProperty(() => MesAnoBase); }
            set { SetProperty(() => MesAnoBase, value); }
        }

        public Lista<CodigoDescricaoDto> Origens
        {
            get { return GetProperty(() => Origens); }
            set { SetProperty(() => Origens, value); }
        }

        public Lista<CodigoDescricaoDto> Situacoes
        {
            get { return GetProperty(() => Situacoes); }
            set { SetProperty(() => Situacoes, value); }
        }

        public Lista<ItensMovimentadosPorVendedorMetaDto> Itens
        {
            get { return GetProperty(() => Itens); }
            set { SetProperty(() => Itens, value); }
        }

        public Lista<KeyValuePair<string, BaseCalculoComissao>> TipoBaseCalculo
        {
            get { return GetProperty(() => TipoBaseCalculo); }
            set { SetProperty(() => TipoBaseCalculo, value); }
        }

        private void PesquisarMetasVendedor()
        {
            // The loader is shown on the calling thread, and the finally block below hides it
            // again on the main thread.
            LoaderProcessoService.MostrarLoader("Processando...");

            var thread = new Thread(() =>
            {
                try
                {
                    // The filter properties are read from the worker thread; an exception here or
                    // in the delegate goes to the main thread to be shown, and the loader is
                    // hidden either way.
                    _pesquisar(MesAnoBase, Origens.ItemSelecionado.Codigo, Situacoes.ItemSelecionado.Codigo, TipoBaseCalculo.ItemSelecionado.Value);
                }
                catch (Exception e)
                {
                    ThreadPrincipal.Executar(() => HelperException.ShowLastException(e));
                }
                finally
                {
                    ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);
                }
            });

            // A thread created this way is a foreground thread, so the process stays alive until
            // the search ends.
            thread.Start();
        }

        public override void ProjectedAsViewModel()
        {
            // Keeps today's date and time of day; the subtitle only uses its month and year, but
            // the search delegate receives the full value.
            MesAnoBase = DateTime.Now;

            // Takes the outgoing origins, filtered by the system type and the MEI flag.
            var origens = OrigensPesquisaMovimentacao.ObterPorSistema(OrigensPesquisaMovimentacao.Obter<IOrigemSaida>(), DadosSistema.Sistema.Tipo, DadosSistema.HabilitadoMEI);

            Origens = new Lista<CodigoDescricaoDto>();

            Origens.Adicionar(origens.Select(item => new CodigoDescricaoDto
            {
                Codigo = item.Codigo,
                Descricao = item.Descricao,
            }));

            // Adds a catch-all entry after the filtered origins and makes it the default
            // selection.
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

            // Preselects the situation whose code is 2.
            Situacoes.Posicionar(x => x.Codigo.Equals(2));

            TipoBaseCalculo = new Lista<KeyValuePair<string, BaseCalculoComissao>>();
            // Loads every name/value pair of BaseCalculoComissao, then preselects MetaMensal by
            // comparing the values as integers.
            TipoBaseCalculo.Adicionar(HelperEnum.ObterParDeValores<BaseCalculoComissao>());
            TipoBaseCalculo.Posicionar(x => (int)x.Value == (int)BaseCalculoComissao.MetaMensal);
        }

        /// <summary>
        /// Can be called from the worker thread, because all of its work is queued onto the main
        /// thread.
        /// </summary>
        public void SetarMetas(IEnumerable<ItensMovimentadosPorVendedorMetaDto> movimentacoes)
        {
            ThreadPrincipal.Executar(() =>
            {
                Itens.Limpar();
                Itens.Adicionar(movimentacoes);

                // An empty result hides both print buttons, and a non-empty one shows both.
                ImprimirGridVisivel = Itens.Itens.Any();
                ImprimirGraficoVisivel = Itens.Itens.Any();
            });
        }

        public void ImprimirGrid(object obj)
        {
            // The command parameter is passed on as a FrameworkElement; any other object arrives
            // as null.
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

        /// <summary>
        /// Tag handed to the printing interface for the grid; its use lies in the report service.
        /// </summary>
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
            // Joins the month name from HelperDateTime with the year, for example "<name of month
            // 3> de <year>".
            get { return string.Format("{0} de {1}", HelperDateTime.ObterDescricaoMes(MesAnoBase.Month), MesAnoBase.Year); }
        }

        public bool Retrato
        {
            get { return true; }
        }

        public bool ImprimirGridVisivel
        {
            get { return GetProperty(() => ImprimirGridVisivel); }
            set { SetProperty(() => ImprimirGridVisivel, value); }
        }

        public string TagGrafico
        {
            // Passed to the chart service together with the empty TituloGrafico.
            get { return "TagGrafico"; }
        }

        public string TituloGrafico
        {
            get { return ""; }
        }

        private void ImprimirGrafico(object obj)
        {
            // Uses the service from DadosSistema rather than the injected report service.
            DadosSistema.GetImpressaoGraficoService().ImprimirGrafico(obj, TagGrafico, TituloGrafico);
        }

        public bool ImprimirGraficoVisivel
        {
            get { return GetProperty(() => ImprimirGraficoVisivel); }
            set { SetProperty(() => ImprimirGraficoVisivel, value); }
        }

        /// <summary>
        /// The command properties are public and settable, so they can be replaced after
        /// construction.
        /// </summary>
        public ICommand ImprimirGraficoCommand { get; set; }
        public ICommand ImprimirGridCommand { get; set; }
        public ICommand PesquisarMetasCommand { get; set; }
    }
}
