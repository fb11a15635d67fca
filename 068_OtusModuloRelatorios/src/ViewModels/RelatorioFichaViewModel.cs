/*
 * A view model for a report screen. When navigation parameters arrive, it builds or adopts an
 * ItemModulo, loads that item's module dependencies and maximizes the window. Saved parameter
 * templates are fetched once into _templates, filtered into Templates for the selected report, and
 * applied to that report when the user picks one. Saving or deleting a template calls the report
 * service, then updates the cached list and refilters it. The print, CSV and MalaDireta commands
 * pass the selected report to the printing service or navigate onward.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Relatorios;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Prism.Modularity;
using Prism.Regions;

namespace Otus.Modulo.Relatorios.ViewModels
{
    public class RelatorioFichaViewModel : NavigationBase
    {
        private readonly IImpressaoRelatorioService _impressaoRelatorioService;
        private readonly IWService _service;
        private readonly IModuleManager _moduleManager;
        /// <summary>
        /// Nonzero only after CriarItemModulo built the ItemModulo here; Dispose checks it to
        /// decide whether to dispose that item.
        /// </summary>
        private int _codigoItemModuloCreator;
        private Action _voltarAction;
        /// <summary>
        /// Cache of every template the service returned, for all reports; Templates holds only the
        /// subset matching the selected report.
        /// </summary>
        private List<RelatorioParametroTemplateDto> _templates = new List<RelatorioParametroTemplateDto>();
        /// <summary>
        /// True while AtualizarTemplates rebuilds the list, so that setting TemplateSelecionado
        /// there neither applies the template nor records its use.
        /// </summary>
        private bool _atualizandoTemplates;

        public RelatorioFichaViewModel(IImpressaoRelatorioService impressaoRelatorioService, IWService service, IModuleManager moduleManager)
            : base(string.Empty)
        {
            _impressaoRelatorioService = impressaoRelatorioService;
            _service = service;
            _moduleManager = moduleManager;
            Templates = new ObservableCollection<RelatorioParametroTemplateDto>();
            // Starts the setup flow; OnParametroInformado runs each time navigation parameters are
            // supplied.
            ParametroInformado += OnParametroInformado;
            ImprimirCommand = new DelegateCommand(Imprimir);
            EnviarPortalContadorCommand = new DelegateCommand(EnviarPortalContador);
            // The CSV and MalaDireta commands are gated by predicates that require an
            // administrator and a report implementing the matching interface.
            ExportarDadosCsvCommand = new DelegateCommand(ExportarDadosCsv, PodeExportarDadosCsv);
            MalaDiretaCommand = new AsyncCommand(MalaDireta, PodeMalaDireta);
            SalvarTemplateCommand = new DelegateCommand(SalvarTemplate);
            ExcluirTemplateCommand = new DelegateCommand(ExcluirTemplate, PodeExcluirTemplate);
        }

        public ICommand ImprimirCommand { get; set; }

        public ICommand EnviarPortalContadorCommand { get; set; }

        public ICommand ExportarDadosCsvCommand { get; set; }

        public ICommand MalaDiretaCommand { get; set; }

        public ICommand SalvarTemplateCommand { get; set; }

        public ICommand ExcluirTemplateCommand { get; set; }

        private void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            // A positive creator code builds a new ItemModulo only when none is set yet. Otherwise
            // a passed ItemModulo replaces the current one, and a missing one leaves it unchanged.
            var codigoItemModuloCreator = navigationParameters["ItemModuloCreator"].ToInt();

            if (codigoItemModuloCreator > 0 && ItemModulo.IsNull())
            {
                CriarItemModulo(codigoItemModuloCreator);
            }
            else
            {
                var itemModulo = navigationParameters["ItemModulo"] as ItemModulo;
                if (itemModulo.IsNotNull())
                    ItemModulo = itemModulo;
            }

            // Runs after ItemModulo is settled; it does nothing if ItemModulo is still null.
            CarregarModuleDependencies();
            _voltarAction = navigationParameters["VoltarAction"] as Action;

            Resolucao.To<Otus.Infraestrutura.ViewModels.ResolucaoBase>()
                .Maximizar();
        }

        private void CarregarModuleDependencies()
        {
            if (ItemModulo.IsNull())
                return;

            // Null or empty dependency names are skipped rather than passed to the module manager.
            foreach (var moduleDependency in ItemModulo.ModuleDependencies.Where(x => !string.IsNullOrEmpty(x)))
            {
                _moduleManager.LoadModule(moduleDependency);
            }
        }

        private void CriarItemModulo(int codigoItemModulo)
        {
            _codigoItemModuloCreator = codigoItemModulo;

            var itemModulo = ItemModuloValueObject.Obter(codigoItemModulo);

            itemModulo.ProcessarRelatorioFavorito();
            itemModulo.SetarService(_service);
            itemModulo.SetarRelatoriosFavoritosDoUsuario();
            itemModulo.OrdenarRelatorios();

            // The setter runs AoTrocarItemModulo when the value changes, which reloads _templates
            // from the service. The next line therefore applies the freshly loaded list.
            ItemModulo = itemModulo;
            ItemModulo.AplicarTemplatesParametros(_templates);
            AtualizarTemplates();
        }

        public ItemModulo ItemModulo
        {
            get { return GetProperty(() => ItemModulo); }
            set { SetProperty(() => ItemModulo, value, AoTrocarItemModulo); }
        }

        public ObservableCollection<RelatorioParametroTemplateDto> Templates
        {
            get { return GetProperty(() => Templates); }
            set { SetProperty(() => Templates, value); }
        }

        public RelatorioParametroTemplateDto TemplateSelecionado
        {
            get { return GetProperty(() => TemplateSelecionado); }
            set { SetProperty(() => TemplateSelecionado, value, AoTrocarTemplateSelecionado); }
        }

        private void AoTrocarItemModulo()
        {
            if (ItemModulo.IsNull())
                return;

            // Each time the selected report changes, the template list is refiltered for that
            // report.
            ItemModulo.Relatorios.AlterouItemSelecionadoEvent += (sender, relatorio) => AtualizarTemplates();
            CarregarTemplates();
        }

        private void CarregarTemplates()
        {
            try
            {
                // Blocks on the service call through Result. Any exception leaves an empty cache,
                // so the screen still opens without templates.
                _templates = _service.Canal((IRelatorioModuleService a) => a.ObterTemplatesParametros()).Result.ToListEmptyWhenNull();
            }
            catch (Exception)
            {
                _templates = new List<RelatorioParametroTemplateDto>();
            }

            AtualizarTemplates();
        }

        private void AtualizarTemplates()
        {
            _atualizandoTemplates = true;
            try
            {
                // With no ItemModulo, both relatorio and modulo are null and are passed through to
                // TemplateParametros as null.
                var relatorio = ItemModulo?.Relatorios?.ItemSelecionado;
                var modulo = ItemModulo?.Modulo?.Descricao;
                var templates = TemplateParametros.ObterDoRelatorio(_templates, modulo, relatorio).ToList();

                // Replaces the collection instead of mutating it, so bindings see one property
                // change.
                Templates = new ObservableCollection<RelatorioParametroTemplateDto>(templates);
                // This assignment only displays the last-used template; the guard flag stops it
                // from being applied.
                TemplateSelecionado = TemplateParametros.ObterUltimoUso(templates, modulo, relatorio);
            }
            finally
            {
                // Reset in finally so that a failure while filtering cannot leave later user
                // selections ignored.
                _atualizandoTemplates = false;
            }
        }

        private void AoTrocarTemplateSelecionado()
        {
            // Only selections made outside a refresh, and not cleared to null, are applied.
            if (_atualizandoTemplates || TemplateSelecionado.IsNull())
                return;

            var relatorio = ItemModulo?.Relatorios?.ItemSelecionado;
            if (relatorio.IsNull())
                return;

            // Copies the template's values into the report first; the use is recorded afterwards.
            TemplateParametros.Aplicar(relatorio, TemplateSelecionado);
            RegistrarUsoTemplate(TemplateSelecionado);
        }

        private void RegistrarUsoTemplate(RelatorioParametroTemplateDto template)
        {
            try
            {
                // Only the two key fields are sent, which is enough to identify the template.
                var dto = new RelatorioParametroTemplateDto()
                {
                    IdentificacaoModuloRelatorio = template.IdentificacaoModuloRelatorio,
                    Nome = template.Nome
                };

                _service.Canal((IRelatorioModuleService a) => a.RegistrarUsoTemplateParametros(dto));
                // The local date is updated only if the service call returns without error.
                // Failures are swallowed so they never undo the template just applied.
                template.DataUltimoUso = DateTime.Now;
            }
            catch (Exception)
            {
            }
        }

        private void Imprimir()
        {
            // Requires the selected report to implement IViewModelItemImprimirRelatorio; the cast
            // throws otherwise. The same holds for the two commands below.
            _impressaoRelatorioService.ImprimirRelatorio((IViewModelItemImprimirRelatorio)ItemModulo.Relatorios.ItemSelecionado);
        }

        private void EnviarPortalContador()
        {
            _impressaoRelatorioService.EnviarPortalContador((IViewModelItemImprimirRelatorio)ItemModulo.Relatorios.ItemSelecionado);
        }

        private void ExportarDadosCsv()
        {
            _impressaoRelatorioService.ExportarDadosCsv((IViewModelItemImprimirRelatorio)ItemModulo.Relatorios.ItemSelecionado);
        }

        private bool PodeExportarDadosCsv()
        {
            // Both conditions must hold. A non-administrator never sees the command enabled,
            // whatever report is selected.
            return DadosSistema.IsAdministrador &&
                   ItemModulo.Relatorios.ItemSelecionado.Is<IRelatorioExportarDadosCsv>();
        }

        private async Task MalaDireta()
        {
            var relatorio = ItemModulo.Relatorios.ItemSelecionado;
            if (relatorio.IsNull())
                return;

            // Reports that do not implement IRelatorioMalaDireta end the command silently.
            var relatorioComMalaDireta = relatorio as IRelatorioMalaDireta;
            if (relatorioComMalaDireta == null)
                return;

            try
            {
                // The loader is hidden on success before any dialog, in the catch block, and again
                // in finally.
                LoaderProcessoService.MostrarLoader("Carregando clientes...");

                var pessoas = (await relatorioComMalaDireta.ObterPessoasMalaDireta()).ToListEmptyWhenNull();

                LoaderProcessoService.EsconderLoader();

                // An empty result shows a message and does not navigate.
                if (!pessoas.Any())
                {
                    DialogoFactory.MostrarDialogoConfirma("O relatório não retornou nenhum cliente para a mala direta.", false, HorizontalAlignment.Center);
                    return;
                }

                // Passes the people list and the report title to the next view; the completion
                // callback does nothing.
                Navegar("RelatorioMalaDiretaFichaView", result =>
                {
                }, new NavigationParameters { { "Pessoas", pessoas }, { "DescricaoRelatorio", ((IViewModelImprimir)relatorio).TituloRelatorio } });
            }
            catch (Exception exception)
            {
                LoaderProcessoService.EsconderLoader();
                // Any failure while fetching people is shown as the exception message instead of
                // propagating out of the async command.
                DialogoFactory.MostrarDialogoConfirma(exception.Message, false, HorizontalAlignment.Center);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        private bool PodeMalaDireta()
        {
            return DadosSistema.IsAdministrador &&
                   ItemModulo.Relatorios.ItemSelecionado.Is<IRelatorioMalaDireta>();
        }

        private void SalvarTemplate()
        {
            var relatorio = ItemModulo?.Relatorios?.ItemSelecionado;
            if (relatorio.IsNull())
                return;

            var nome = string.Empty;
            // The current template's name, or an empty string, is passed to the input dialog.
            var nomeAtual = TemplateSelecionado.IsNull() ? string.Empty : TemplateSelecionado.Nome;
            if (DialogoFactory.MostrarDialogoEntradaString(ref nome, "Nome do template", "Informe o nome do template dos filtros.", null, false, false, true, nomeAtual) != MessageBoxResult.OK)
                return;

            // The name is validated before trimming; the message says it must be non-empty and
            // free of "|".
            if (!RelatorioChave.NomeTemplateValido(nome))
            {
                DialogoFactory.MostrarDialogoConfirma("Informe um nome para o template, sem o caractere \"|\".", false, HorizontalAlignment.Center);
                return;
            }

            // Trimmed after validation, so the stored name never keeps surrounding spaces.
            nome = nome.Trim();

            var dto = new RelatorioParametroTemplateDto()
            {
                IdentificacaoModuloRelatorio = TemplateParametros.ObterIdentificacao(ItemModulo?.Modulo?.Descricao, relatorio),
                Nome = nome,
                DataUltimoUso = DateTime.Now,
                Parametros = TemplateParametros.ObterValores(relatorio).ToList()
            };

            // Not wrapped in try. If the service throws, the cached list and the screen stay
            // unchanged.
            _service.Canal((IRelatorioModuleService a) => a.SalvarTemplateParametros(dto));

            // Removing any entry with the same identification and name first makes a save
            // overwrite rather than duplicate. Saving "Mensal" twice for one report leaves a
            // single cached entry.
            RemoverTemplateDaLista(dto.IdentificacaoModuloRelatorio, nome);
            _templates.Add(dto);
            // Refilters so the new template shows up in Templates.
            AtualizarTemplates();

            DialogoFactory.MostrarDialogoConfirma("Template de filtros salvo com sucesso.", false, HorizontalAlignment.Center);
        }

        private void ExcluirTemplate()
        {
            if (TemplateSelecionado.IsNull())
                return;

            // Captured before the dialog and the removal, because the refresh afterwards replaces
            // TemplateSelecionado.
            var identificacao = TemplateSelecionado.IdentificacaoModuloRelatorio;
            var nome = TemplateSelecionado.Nome;

            if (DialogoFactory.MostrarDialogoSimNao($"Excluir o template \"{nome}\"?", false, 0, HorizontalAlignment.Center) != MessageBoxResult.Yes)
                return;

            var dto = new RelatorioParametroTemplateDto()
            {
                IdentificacaoModuloRelatorio = identificacao,
                Nome = nome
            };

            _service.Canal((IRelatorioModuleService a) => a.RemoverTemplateParametros(dto));

            // Same key match as in SalvarTemplate, applied after the service removal succeeds.
            RemoverTemplateDaLista(identificacao, nome);
            AtualizarTemplates();
        }

        private bool PodeExcluirTemplate()
        {
            return TemplateSelecionado.IsNotNull();
        }

        private void RemoverTemplateDaLista(string identificacaoModuloRelatorio, string nome)
        {
            // Matches both fields with string Equals, which is ordinal and case-sensitive, so
            // "mensal" and "Mensal" are different templates.
            _templates.RemoveAll(x => x.IdentificacaoModuloRelatorio.Equals(identificacaoModuloRelatorio) && x.Nome.Equals(nome));
        }

        public override void FecharView()
        {
            // The back action supplied through navigation runs before the base class closes the
            // view.
            _voltarAction?.Invoke();
            base.FecharView();
        }

        public override void Dispose()
        {
            // When the ItemModulo came in through navigation, this returns early. In that case
            // neither the ItemModulo nor the base class is disposed here.
            if (_codigoItemModuloCreator == 0)
                return;

            ItemModulo?.Dispose();
            base.Dispose();
        }
    }
}
