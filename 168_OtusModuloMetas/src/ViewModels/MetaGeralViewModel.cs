/*
 * A view model for goal reports. ProjectedAsViewModel fills the origin, situation and
 * commission-base filter lists and picks a default in each. PesquisarMetasCommand passes the date
 * and the three selections to the delegate given to the constructor. That call runs on a worker
 * thread while a loader is shown. Results come in through SetarMetas, which sets MetaGeral on the
 * main thread and turns chart printing on or off. MetaPorVendedorAbaViewModel is a separate tab
 * wrapper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.OrigensPesquisaMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.Models;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using System.Threading;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting;

namespace Otus.Modulo.Metas.ViewModels
{
    /// <summary>
    /// Tab view model that adds no logic of its own; it passes two fixed caption strings and the
    /// wrapped view model to the base class.
    /// </summary>
    public class MetaPorVendedorAbaViewModel : AbaAuxiliarViewModelBase
    {
        public MetaPorVendedorAbaViewModel(MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces.IViewModelDtoBase viewModel)
            : base("META POR VENDEDOR", "Valores alcançados", viewModel)
        {
        }
    }

    public class MetaGeralViewModel : ViewModelDtoBase<IEnumerable<PessoaDto>>
    {
        private readonly Action<DateTime, int, int, BaseCalculoComissao> _pesquisar;

        /// <summary>
        /// This constructor leaves _pesquisar and every command null, so searching and printing
        /// work only when the overload below is used.
        /// </summary>
        public MetaGeralViewModel()
        {
        }
        public MetaGeralViewModel(Action<DateTime, int, int, BaseCalculoComissao> pesquisar)
            : base(null)
        {
            _pesquisar = pesquisar;
            PesquisarMetasCommand = new DelegateCommand(PesquisarMetasVendedor);
            ImprimirGraficoCommand = new DelegateCommand<object>(ImprimirGrafico);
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

        public MetaGeralRelatorioDto MetaGeral
        {
            get { return GetProperty(() => MetaGeral); }
            set { SetProperty(() => MetaGeral, value); }
        }

        public Lista<KeyValuePair<string, BaseCalculoComissao>> TipoBaseCalculo
        {
            get { return GetProperty(() => TipoBaseCalculo); }
            set { SetProperty(() => TipoBaseCalculo, value); }
        }

        /// <summary>
        /// The delegate runs on a new thread, so the filter selections are read there, at the
        /// moment the thread starts. Exception display and hiding the loader are both sent back to
        /// the main thread. The finally block hides the loader whether the search succeeds or
        /// fails.
        /// </summary>
        private void PesquisarMetasVendedor()
        {
            LoaderProcessoService.MostrarLoader("Processando...");
            new Thread(() =>
            {
                try
                {
                    _pesquisar(MesAnoBase, Origens.ItemSelecionado.Codigo, Situacoes.ItemSelecionado.Codigo, TipoBaseCalculo.ItemSelecionado.Value);
                }
                catch (Exception ex)
                {
                    ThreadPrincipal.Executar(() => { HelperException.ShowLastException(ex); });
                }
                finally
                {
                    ThreadPrincipal.Executar(() => LoaderProcessoService.EsconderLoader());
                }
            }).Start();
        }

        public override void ProjectedAsViewModel()
        {
            // Keeps the full current timestamp, not just the month and year.
            MesAnoBase = DateTime.Now;

            // Keeps only IOrigemSaida origins, filtered by the system type and the MEI flag in
            // DadosSistema.
            var origensPesquisaMovimentacao = OrigensPesquisaMovimentacao.ObterPorSistema(
                OrigensPesquisaMovimentacao.Obter<IOrigemSaida>(),
                Infraestrutura.Models.DadosSistema.Sistema.Tipo,
                Infraestrutura.Models.DadosSistema.HabilitadoMEI);

            Origens = new Lista<CodigoDescricaoDto>();
            Origens.Adicionar(origensPesquisaMovimentacao.Select(item => new CodigoDescricaoDto { Codigo = item.Codigo, Descricao = item.Descricao }));

            // Adds an extra entry with code 101, described as all outgoing fiscal documents, and
            // makes it the default origin.
            Origens.Adicionar(new CodigoDescricaoDto { Codigo = 101, Descricao = "Todos os documentos fiscais de saída" });
            Origens.Posicionar(x => x.Codigo.Equals(101));

            var situacoes = SituacoesMovimentacao.Dados;
            Situacoes = new Lista<CodigoDescricaoDto>();
            Situacoes.Adicionar(situacoes.Select(item => new CodigoDescricaoDto { Codigo = item.Codigo, Descricao = item.Descricao }));
            // The default situation is the entry whose code is 2.
            Situacoes.Posicionar(x => x.Codigo.Equals(2));

            TipoBaseCalculo = new Lista<KeyValuePair<string, BaseCalculoComissao>>();
            TipoBaseCalculo.Adicionar(HelperEnum.ObterParDeValores<BaseCalculoComissao>());
            // The default commission base is the enum member whose numeric value is 1.
            TipoBaseCalculo.Posicionar(x => (int)x.Value == 1);
        }

        public void SetarMetas(MetaGeralRelatorioDto metaGeral)
        {
            ThreadPrincipal.Executar(() =>
            {
                // The view model is set to an empty DTO before the real one. This makes
                // SetProperty raise a change notification even when the same instance is passed
                // again, since an equal value would be skipped. A null metaGeral throws inside
                // this main-thread action.
                this.MetaGeral = new MetaGeralRelatorioDto();
                this.MetaGeral = metaGeral;
                // Printing shows only when Itens is non-null and has at least one item; a null
                // Itens gives false.
                this.ImprimirGraficoVisivel = metaGeral.Itens?.Any() ?? false;
            });
        }

        public string TagGrafico
        {
            get { return "TagGrafico"; }
        }
        public string TituloGrafico
        {
            get { return "META GERAL"; }
        }
        /// <summary>
        /// The parameter comes from the command; the fixed tag and title strings above go along
        /// with it.
        /// </summary>
        private void ImprimirGrafico(object obj)
        {
            DadosSistema.GetImpressaoGraficoService().ImprimirGrafico(obj, TagGrafico, TituloGrafico);
        }

        public bool ImprimirGraficoVisivel
        {
            get { return GetProperty(() => ImprimirGraficoVisivel); }
            set { SetProperty(() => ImprimirGraficoVisivel, value); }
        }

        public System.Windows.Input.ICommand ImprimirGraficoCommand { get; set; }
        public System.Windows.Input.ICommand ImprimirGridCommand { get; set; }
        public System.Windows.Input.ICommand PesquisarMetasCommand { get; set; }
    }
}
