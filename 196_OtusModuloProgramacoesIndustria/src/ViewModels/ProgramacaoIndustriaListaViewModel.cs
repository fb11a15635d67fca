/*
 * Backs a list screen of industry programming records. Its commands navigate to related views,
 * print the selected record, open a report screen, and move the selected record to another
 * situation through the module service. Concluir and Inutilizar both go through Executar, which
 * asks the user for an observation, calls the service while the loader is shown, and on success
 * replaces the list entry with the returned DTO on the main thread. Editing, concluding,
 * discarding and production-order control are enabled only while the selected record's situation
 * code is 1.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Industrias.Programacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.ProgramacoesIndustria.Reports;
using Prism.Regions;

namespace Otus.Modulo.ProgramacoesIndustria.ViewModels
{
    public class ProgramacaoIndustriaListaViewModel : ListaReferencia<ProgramacaoIndustriaDto, ProgramacaoIndustriaViewModel, IProgramacaoIndustriaModuleService, MelriRa.Infrastructure.Crosscutting.Module.ProgramacaoIndustria>
    {
        /// <summary>
        /// Used only by Imprimir, which passes it a report built from the service result.
        /// </summary>
        private readonly IImpressaoRelatorioService _impressaoRelatorioService;

        /// <summary>
        /// The two view names, the service and the search filter are handed to the base list class.
        /// </summary>
        public ProgramacaoIndustriaListaViewModel(ISessao sessao, IWService service, IImpressaoRelatorioService impressaoRelatorioService, IEntityFiltroProgramacaoIndustria<ProgramacaoIndustriaDto, IProgramacaoIndustriaModuleService> pesquisa) : base(sessao, "ProgramacaoIndustriaFichaAdicionarView", "ProgramacaoIndustriaFichaAtualizarView", service, pesquisa)
        {
            _impressaoRelatorioService = impressaoRelatorioService;
            VisualizarTimeLineCommand = new DelegateCommand(VisualizarTimeLine, PodeVisualizarTimeLine);
            ControlarOrdensProducaoCommand = new DelegateCommand(ControlarOrdensProducao, PodeControlarOrdensProducao);
            ImprimirCommand = new AsyncCommand(Imprimir, PodeImprimir);
            VisualizarRelatorioCommand = new DelegateCommand(VisualizarRelatorio, PodeVisualizarRelatorio);
            ConcluirCommand = new AsyncCommand(Concluir, PodeConcluir);
            InutilizarCommand = new AsyncCommand(Inutilizar, PodeInutilizar);
        }

        private void VisualizarTimeLine()
        {
            Navegar("ProgramacaoIndustriaTimeLineView", result =>
            {
                
            }, new NavigationParameters());
        }

        private bool PodeVisualizarTimeLine()
        {
            return true;
        }

        private void ControlarOrdensProducao()
        {
            // Collects the production-order reference of each item of the selected record, which
            // are joined with "|" as the order list's search text (references A and B become
            // "A|B"). Selection is turned off in the target view.
            var ordensProducao = Itens.Selecionado.Dto.Itens.Select(x=> x.OrdemProducaoReferencia).ToListEmptyWhenNull();

            Navegar("OrdemProducaoListaView", result =>
            {

            }, new NavigationParameters {{"InformacaoPesquisa", string.Join("|", ordensProducao ) } , { "PodeSelecionar", false } });
        }

        private bool PodeControlarOrdensProducao()
        {
            // Requires a list, a valid selection and situation code 1 on the selected DTO.
            return Itens.IsNotNull() && Itens.SelecionadoValido && Itens.Selecionado.Dto.Situacao.Codigo == 1;
        }

        public override bool PodeEditar()
        {
            // Adds the situation-code-1 rule on top of whatever the base class allows.
            return base.PodeEditar() && Itens.Selecionado.Dto.Situacao.Codigo == 1;
        }

        public ICommand VisualizarTimeLineCommand { get; set; }
        public ICommand ControlarOrdensProducaoCommand { get; set; }
        public ICommand ImprimirCommand { get; set; }
        public ICommand VisualizarRelatorioCommand { get; set; }
        public ICommand ConcluirCommand { get; set; }
        public ICommand InutilizarCommand { get; set; }

        public async Task Imprimir()
        {
            LoaderProcessoService.MostrarLoader();
            // The loader is hidden first in the continuation, before the fault check, so it clears
            // on both success and failure. A fault shows the exception and skips printing.
            await _service.Canal(service => service.ObterImpressoProgramacaoDto(Itens.Selecionado.Dto.Id)).ContinueWith(task =>
            {
                LoaderProcessoService.EsconderLoader();
                if (task.IsFaulted)
                {
                    HelperException.ShowLastException(task.Exception);
                    return;
                }

                // The continuation is not tied to the UI thread, so the print is dispatched
                // through ThreadPrincipal.
                ThreadPrincipal.Executar(() => _impressaoRelatorioService.ImprimirRelatorio(new ImpressoProgramacao(task.Result)));
            });
        }

        public bool PodeImprimir()
        {
            return true;
        }

        private void VisualizarRelatorio()
        {
            // The window is maximized before navigating, and the VoltarAction passed to the report
            // view restores it when that view goes back.
            Resolucao.To<ResolucaoBase>().Maximizar();

            NavigationParameters parameters = new NavigationParameters();
            parameters.Add("ItemModuloCreator", ItemModuloCreator.ProgramacaoIndustria);
            parameters.Add("VoltarAction", new Action(() =>
            {
                Resolucao.To<ResolucaoBase>().Restaurar();
            }));
            Navegar("RelatorioFichaView", navigationResult =>
            {
                
            }, parameters);
        }

        private bool PodeVisualizarRelatorio()
        {
            // Enabled only when the session has the VisualizarRelatorio permission for Industria.
            return DadosSistema.VerificarPermissao<Industria, VisualizarRelatorio>();
        }

        private async Task Concluir()
        {
            // Situation code 2 is used by Executar only to word the confirmation prompt; the state
            // change itself is done by the service call.
            await Executar(2, (service, observacao) => service.ConcluirAsync(Itens.Selecionado.Dto.Id, observacao));
        }

        private async Task Executar(int codigoSituacao, Func<IProgramacaoIndustriaModuleService, string, Task<ProgramacaoIndustriaDto>> func)
        {
            // The looked-up situation supplies the command wording, which is lowercased into the
            // question shown above the observation input.
            var situacao = SituacoesMovimentacao.ObterPorCodigo(codigoSituacao);
            var observacao = string.Empty;
            // Any result other than OK returns before the loader appears or the service is called.
            // Otherwise the entered text is sent as the observation.
            if (DialogoFactory.MostrarDialogoEntradaString(ref observacao, "Observação", $"Deseja {situacao.DescricaoComando.ToLower()} a programação?") != MessageBoxResult.OK)
            {
                return;
            }
            LoaderProcessoService.MostrarLoader();
            await _service.Canal(service => func(service, observacao)).ContinueWith(task =>
            {
                LoaderProcessoService.EsconderLoader();
                if (task.IsFaulted)
                {
                    HelperException.ShowLastException(task.Exception);
                    return;
                }

                // The DTO returned by the service replaces the list entry, so the record's new
                // situation is shown.
                ThreadPrincipal.Executar(() => Itens.Atualizar(task.Result));
            });
        }

        private bool PodeConcluir()
        {
            return base.PodeEditar() && Itens.Selecionado.Dto.Situacao.Codigo == 1;
        }

        private async Task Inutilizar()
        {
            // Same flow as Concluir, with situation code 12 used for the prompt wording.
            await Executar(12, (service, observacao) => service.InutilizarAsync(Itens.Selecionado.Dto.Id, observacao));
        }

        private bool PodeInutilizar()
        {
            return base.PodeEditar() && Itens.Selecionado.Dto.Situacao.Codigo == 1;
        }
    }
}
