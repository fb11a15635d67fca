/*
 * Backs an automation settings screen. It covers monthly generation of reports and fiscal files,
 * and the periodic regeneration of three file sets: scale, price-check terminal and electronic
 * labels. ProjectedAsViewModel builds bindable wrappers from the company-wide AutomacaoDto and
 * from the per-terminal ConfiguracaoClient, wires the commands, and starts a background fetch of
 * the last monthly generation dates. The commands either load a catalog once, call the service
 * right away, or only set a private force flag. AtualizarDto later reads those load and force
 * flags to decide what to write back, so ProjectedAsViewModel must run before any command or
 * before AtualizarDto.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Tipos;
using Otus.Modulo.Configuracoes.ViewModels.Tipos;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace Otus.Modulo.Configuracoes.ViewModels
{
    /// <summary>
    /// Values from Dto go back into ConfiguracaoDto.Automacao, while the per-terminal booleans and
    /// regeneration stamps go back through the ConfiguracaoClient setters.
    /// </summary>
    public class AutomacaoViewModel: ViewModelDtoBase<AutomacaoDto>
    {
        /// <summary>
        /// Can be null, and is always null after the parameterless constructor; every read below
        /// guards it with ?. or an early return, so a null client leaves the per-terminal flags
        /// false and the regeneration status texts unset.
        /// </summary>
        protected readonly ConfiguracaoClient ConfiguracaoClientDto;
        /// <summary>
        /// Set on the first CarregarRelatorios call, before the background load finishes, and never
        /// cleared; AtualizarDto only rewrites the report selection list while this is true, so an
        /// untouched list keeps its saved value.
        /// </summary>
        private bool _carregadoRelatorios;
        /// <summary>
        /// Same gate as _carregadoRelatorios, for the fiscal file list that CarregarArquivosFiscais
        /// fills synchronously.
        /// </summary>
        private bool _carregadoArquivosFiscais;
        /// <summary>
        /// Set only after the user answers Yes in ForcarRegeneracaoBalanca and never cleared here;
        /// it makes AtualizarTextosBalanca show the never-generated text, and makes AtualizarDto
        /// reset the stored date and failure count.
        /// </summary>
        private bool _forcarRegeneracaoBalanca;
        /// <summary>
        /// Same role as _forcarRegeneracaoBalanca, for the price-check terminal files.
        /// </summary>
        private bool _forcarRegeneracaoTerminalConsulta;
        /// <summary>
        /// Same role as _forcarRegeneracaoBalanca, for the electronic label files.
        /// </summary>
        private bool _forcarRegeneracaoEtiquetas;

        /// <summary>
        /// Leaves ConfiguracaoClientDto null, so only the company-wide parts of the screen get real
        /// values.
        /// </summary>
        public AutomacaoViewModel()
        {
        }

        /// <summary>
        /// dto supplies the company-wide values read in ProjectedAsViewModel; configuracaoClientDto
        /// supplies this terminal's flags, last-generation stamps and price table descriptions.
        /// </summary>
        public AutomacaoViewModel(AutomacaoDto dto, ConfiguracaoClient configuracaoClientDto) : base(dto)
        {
            ConfiguracaoClientDto = configuracaoClientDto;
        }

        /// <summary>
        /// Wrapped day value whose .Dto is copied back in AtualizarDto; like every bindable
        /// property here it is kept through the base GetProperty/SetProperty pair.
        /// </summary>
        public InteiroViewModel DiaGeracaoAutomatica
        {
            get { return GetProperty(() => DiaGeracaoAutomatica); }
            set { SetProperty(() => DiaGeracaoAutomatica, value); }
        }

        public BoleanoViewModel EnviarRelatoriosParaPortalContador
        {
            get { return GetProperty(() => EnviarRelatoriosParaPortalContador); }
            set { SetProperty(() => EnviarRelatoriosParaPortalContador, value); }
        }

        /// <summary>
        /// A plain bool rather than a wrapper because it is read from and written back to
        /// ConfiguracaoClient, not the Automacao section.
        /// </summary>
        public bool GerarRelatoriosAutomaticamenteNesteTerminal
        {
            get { return GetProperty(() => GerarRelatoriosAutomaticamenteNesteTerminal); }
            set { SetProperty(() => GerarRelatoriosAutomaticamenteNesteTerminal, value); }
        }

        public bool GerarArquivosBalancaAutomaticamenteNesteTerminal
        {
            get { return GetProperty(() => GerarArquivosBalancaAutomaticamenteNesteTerminal); }
            set { SetProperty(() => GerarArquivosBalancaAutomaticamenteNesteTerminal, value); }
        }

        public bool GerarArquivosTerminalConsultaAutomaticamenteNesteTerminal
        {
            get { return GetProperty(() => GerarArquivosTerminalConsultaAutomaticamenteNesteTerminal); }
            set { SetProperty(() => GerarArquivosTerminalConsultaAutomaticamenteNesteTerminal, value); }
        }

        /// <summary>
        /// Starts as an empty collection and is replaced as a whole, not filled, when
        /// CarregarRelatorios finishes.
        /// </summary>
        public ObservableCollection<RelatorioSelecionavelViewModel> Relatorios
        {
            get { return GetProperty(() => Relatorios); }
            set { SetProperty(() => Relatorios, value); }
        }

        /// <summary>
        /// Assigned in ProjectedAsViewModel; null until then.
        /// </summary>
        public System.Windows.Input.ICommand CarregarRelatoriosCommand { get; set; }

        /// <summary>
        /// Holds the placeholder set in ProjectedAsViewModel until CarregarUltimasGeracoes or
        /// ForcarGeracaoRelatorios overwrites it.
        /// </summary>
        public string UltimaGeracaoRelatoriosTexto
        {
            get { return GetProperty(() => UltimaGeracaoRelatoriosTexto); }
            set { SetProperty(() => UltimaGeracaoRelatoriosTexto, value); }
        }

        public System.Windows.Input.ICommand ForcarGeracaoRelatoriosCommand { get; set; }

        public InteiroViewModel DiaGeracaoArquivosFiscais
        {
            get { return GetProperty(() => DiaGeracaoArquivosFiscais); }
            set { SetProperty(() => DiaGeracaoArquivosFiscais, value); }
        }

        public BoleanoViewModel EnviarArquivosFiscaisParaPortalContador
        {
            get { return GetProperty(() => EnviarArquivosFiscaisParaPortalContador); }
            set { SetProperty(() => EnviarArquivosFiscaisParaPortalContador, value); }
        }

        public bool GerarArquivosFiscaisAutomaticamenteNesteTerminal
        {
            get { return GetProperty(() => GerarArquivosFiscaisAutomaticamenteNesteTerminal); }
            set { SetProperty(() => GerarArquivosFiscaisAutomaticamenteNesteTerminal, value); }
        }

        /// <summary>
        /// Empty until CarregarArquivosFiscais replaces it with one item per catalog entry.
        /// </summary>
        public ObservableCollection<ArquivoFiscalSelecionavelViewModel> ArquivosFiscais
        {
            get { return GetProperty(() => ArquivosFiscais); }
            set { SetProperty(() => ArquivosFiscais, value); }
        }

        public System.Windows.Input.ICommand CarregarArquivosFiscaisCommand { get; set; }

        public string UltimaGeracaoArquivosFiscaisTexto
        {
            get { return GetProperty(() => UltimaGeracaoArquivosFiscaisTexto); }
            set { SetProperty(() => UltimaGeracaoArquivosFiscaisTexto, value); }
        }

        public System.Windows.Input.ICommand ForcarGeracaoArquivosFiscaisCommand { get; set; }

        /// <summary>
        /// Minutes value written back through its .Dto in AtualizarDto; no range check happens in
        /// this class.
        /// </summary>
        public InteiroViewModel IntervaloRegeneracaoBalancaMinutos
        {
            get { return GetProperty(() => IntervaloRegeneracaoBalancaMinutos); }
            set { SetProperty(() => IntervaloRegeneracaoBalancaMinutos, value); }
        }

        /// <summary>
        /// Filled only by AtualizarTextosBalanca, so it stays null when there is no client.
        /// </summary>
        public string UltimaGeracaoBalancaTexto
        {
            get { return GetProperty(() => UltimaGeracaoBalancaTexto); }
            set { SetProperty(() => UltimaGeracaoBalancaTexto, value); }
        }

        public string TabelaPrecoBalancaTexto
        {
            get { return GetProperty(() => TabelaPrecoBalancaTexto); }
            set { SetProperty(() => TabelaPrecoBalancaTexto, value); }
        }

        public System.Windows.Input.ICommand ForcarRegeneracaoBalancaCommand { get; set; }

        public InteiroViewModel IntervaloRegeneracaoTerminalConsultaMinutos
        {
            get { return GetProperty(() => IntervaloRegeneracaoTerminalConsultaMinutos); }
            set { SetProperty(() => IntervaloRegeneracaoTerminalConsultaMinutos, value); }
        }

        public string UltimaGeracaoTerminalConsultaTexto
        {
            get { return GetProperty(() => UltimaGeracaoTerminalConsultaTexto); }
            set { SetProperty(() => UltimaGeracaoTerminalConsultaTexto, value); }
        }

        public string TabelaPrecoTerminalConsultaTexto
        {
            get { return GetProperty(() => TabelaPrecoTerminalConsultaTexto); }
            set { SetProperty(() => TabelaPrecoTerminalConsultaTexto, value); }
        }

        public System.Windows.Input.ICommand ForcarRegeneracaoTerminalConsultaCommand { get; set; }

        public bool GerarArquivosEtiquetasAutomaticamenteNesteTerminal
        {
            get { return GetProperty(() => GerarArquivosEtiquetasAutomaticamenteNesteTerminal); }
            set { SetProperty(() => GerarArquivosEtiquetasAutomaticamenteNesteTerminal, value); }
        }

        public InteiroViewModel IntervaloRegeneracaoEtiquetasMinutos
        {
            get { return GetProperty(() => IntervaloRegeneracaoEtiquetasMinutos); }
            set { SetProperty(() => IntervaloRegeneracaoEtiquetasMinutos, value); }
        }

        public string UltimaGeracaoEtiquetasTexto
        {
            get { return GetProperty(() => UltimaGeracaoEtiquetasTexto); }
            set { SetProperty(() => UltimaGeracaoEtiquetasTexto, value); }
        }

        public string TabelaPrecoEtiquetasTexto
        {
            get { return GetProperty(() => TabelaPrecoEtiquetasTexto); }
            set { SetProperty(() => TabelaPrecoEtiquetasTexto, value); }
        }

        public System.Windows.Input.ICommand ForcarRegeneracaoEtiquetasCommand { get; set; }

        /// <summary>
        /// Order matters: the wrappers and commands exist before the AtualizarTextos calls, and
        /// CarregarUltimasGeracoes comes last because its continuation overwrites the placeholder
        /// texts assigned just above.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            DiaGeracaoAutomatica = new InteiroViewModel(Dto.DiaGeracaoAutomatica, "A geração é iniciada a partir deste dia, no primeiro acesso ao sistema. Caso não haja acesso na data (fim de semana, feriado, etc.), ocorrerá no próximo acesso, ainda no mesmo mês. Os relatórios são gerados uma vez por mês.");
            EnviarRelatoriosParaPortalContador = new BoleanoViewModel(Dto.EnviarRelatoriosParaPortalContador, "");
            // Falls back to false when there is no per-terminal client.
            GerarRelatoriosAutomaticamenteNesteTerminal = ConfiguracaoClientDto?.GerarRelatoriosAutomaticamenteNesteTerminal ?? false;
            // A non-null empty collection, so the binding and AtualizarDto have something to
            // enumerate before any load.
            Relatorios = new ObservableCollection<RelatorioSelecionavelViewModel>();
            CarregarRelatoriosCommand = new DevExpress.Mvvm.DelegateCommand(CarregarRelatorios);
            ForcarGeracaoRelatoriosCommand = new DevExpress.Mvvm.DelegateCommand(ForcarGeracaoRelatorios);
            UltimaGeracaoRelatoriosTexto = "Carregando...";

            DiaGeracaoArquivosFiscais = new InteiroViewModel(Dto.DiaGeracaoArquivosFiscais, "A geração é iniciada a partir deste dia, no primeiro acesso ao sistema. Caso não haja acesso na data (fim de semana, feriado, etc.), ocorrerá no próximo acesso, ainda no mesmo mês. Os arquivos fiscais são gerados uma vez por mês.");
            EnviarArquivosFiscaisParaPortalContador = new BoleanoViewModel(Dto.EnviarArquivosFiscaisParaPortalContador, "");
            GerarArquivosFiscaisAutomaticamenteNesteTerminal = ConfiguracaoClientDto?.GerarArquivosFiscaisAutomaticamenteNesteTerminal ?? false;
            ArquivosFiscais = new ObservableCollection<ArquivoFiscalSelecionavelViewModel>();
            CarregarArquivosFiscaisCommand = new DevExpress.Mvvm.DelegateCommand(CarregarArquivosFiscais);
            ForcarGeracaoArquivosFiscaisCommand = new DevExpress.Mvvm.DelegateCommand(ForcarGeracaoArquivosFiscais);
            UltimaGeracaoArquivosFiscaisTexto = "Carregando...";

            GerarArquivosBalancaAutomaticamenteNesteTerminal = ConfiguracaoClientDto?.GerarArquivosBalancaAutomaticamenteNesteTerminal ?? false;
            IntervaloRegeneracaoBalancaMinutos = new InteiroViewModel(Dto.IntervaloRegeneracaoBalancaMinutos, "Frequência em minutos com que o terminal designado verifica se houve alteração de preço e, se sim, regenera os arquivos.");
            ForcarRegeneracaoBalancaCommand = new DevExpress.Mvvm.DelegateCommand(ForcarRegeneracaoBalanca);
            // Builds the status texts from the client's stored values alone; no service call is
            // made.
            AtualizarTextosBalanca();

            GerarArquivosTerminalConsultaAutomaticamenteNesteTerminal = ConfiguracaoClientDto?.GerarArquivosTerminalConsultaAutomaticamenteNesteTerminal ?? false;
            IntervaloRegeneracaoTerminalConsultaMinutos = new InteiroViewModel(Dto.IntervaloRegeneracaoTerminalConsultaMinutos, "Frequência em minutos com que o terminal designado verifica se houve alteração de preço e, se sim, regenera os arquivos.");
            ForcarRegeneracaoTerminalConsultaCommand = new DevExpress.Mvvm.DelegateCommand(ForcarRegeneracaoTerminalConsulta);
            AtualizarTextosTerminalConsulta();

            GerarArquivosEtiquetasAutomaticamenteNesteTerminal = ConfiguracaoClientDto?.GerarArquivosEtiquetasAutomaticamenteNesteTerminal ?? false;
            IntervaloRegeneracaoEtiquetasMinutos = new InteiroViewModel(Dto.IntervaloRegeneracaoEtiquetasMinutos, "Frequência em minutos com que o terminal designado verifica se houve alteração de preço e, se sim, regenera os arquivos.");
            ForcarRegeneracaoEtiquetasCommand = new DevExpress.Mvvm.DelegateCommand(ForcarRegeneracaoEtiquetas);
            AtualizarTextosEtiquetas();

            // Returns before the dates arrive; the texts change later on the synchronization
            // context captured here.
            CarregarUltimasGeracoes();
        }

        /// <summary>
        /// Builds both balance texts. DateTime.MinValue stands for never generated. Otherwise the
        /// stamp is formatted and, for example, falhas = 2 appends " (2 falha(s) consecutiva(s))".
        /// Once forced, the stored date and count are ignored and the never-generated text is
        /// shown.
        /// </summary>
        private void AtualizarTextosBalanca()
        {
            if(ConfiguracaoClientDto == null)
                return;

            // The force flag overrides the stored stamp, so the screen matches what AtualizarDto
            // will save.
            var data = _forcarRegeneracaoBalanca ? DateTime.MinValue : ConfiguracaoClientDto.DataUltimaGeracaoBalanca;
            var falhas = _forcarRegeneracaoBalanca ? 0 : ConfiguracaoClientDto.TicksFalhaGeracaoBalanca;

            if (data == DateTime.MinValue)
                UltimaGeracaoBalancaTexto = "Ainda não gerado";
            else
            {
                UltimaGeracaoBalancaTexto = string.Concat("Última geração: ", data.ToString("dd/MM/yyyy HH:mm"));
                if (falhas > 0)
                    UltimaGeracaoBalancaTexto += string.Concat(" (", falhas, " falha(s) consecutiva(s))");
            }

            // A null or empty description gives the not-configured text; otherwise the description
            // is prefixed.
            TabelaPrecoBalancaTexto = string.IsNullOrEmpty(ConfiguracaoClientDto.TabelaPrecoBalancaDescricao)
                ? "Tabela de preço não configurada"
                : "Tabela de preço: " + ConfiguracaoClientDto.TabelaPrecoBalancaDescricao;
        }

        /// <summary>
        /// Same logic as AtualizarTextosBalanca for the price-check terminal values, with its own
        /// never-generated wording.
        /// </summary>
        private void AtualizarTextosTerminalConsulta()
        {
            if (ConfiguracaoClientDto == null)
                return;

            var data = _forcarRegeneracaoTerminalConsulta ? DateTime.MinValue : ConfiguracaoClientDto.DataUltimaGeracaoTerminalConsulta;
            var falhas = _forcarRegeneracaoTerminalConsulta ? 0 : ConfiguracaoClientDto.TicksFalhaGeracaoTerminalConsulta;

            if (data == DateTime.MinValue)
                UltimaGeracaoTerminalConsultaTexto = "Ainda não regenerado";
            else
            {
                UltimaGeracaoTerminalConsultaTexto = string.Concat("Última geração: ", data.ToString("dd/MM/yyyy HH:mm"));
                if (falhas > 0)
                    UltimaGeracaoTerminalConsultaTexto += string.Concat(" (", falhas, " falha(s) consecutiva(s))");
            }

            TabelaPrecoTerminalConsultaTexto = string.IsNullOrEmpty(ConfiguracaoClientDto.TabelaPrecoTerminalConsultaDescricao)
                ? "Tabela de preço não configurada"
                : "Tabela de preço: " + ConfiguracaoClientDto.TabelaPrecoTerminalConsultaDescricao;
        }

        /// <summary>
        /// Only marks the request and refreshes the text; nothing is stored until AtualizarDto runs
        /// on save. Any answer other than Yes leaves the state unchanged.
        /// </summary>
        private void ForcarRegeneracaoBalanca()
        {
            if (DialogoFactory.MostrarDialogoSimNao("Forçar nova geração dos arquivos de balança?") != System.Windows.MessageBoxResult.Yes)
                return;

            _forcarRegeneracaoBalanca = true;
            AtualizarTextosBalanca();
            DialogoFactory.MostrarDialogoConfirma("Marcado. Ao salvar as configurações, os arquivos serão gerados no próximo intervalo.");
        }

        private void ForcarRegeneracaoTerminalConsulta()
        {
            if (DialogoFactory.MostrarDialogoSimNao("Forçar nova geração dos arquivos de terminal de consulta?") != System.Windows.MessageBoxResult.Yes)
                return;

            _forcarRegeneracaoTerminalConsulta = true;
            AtualizarTextosTerminalConsulta();
            DialogoFactory.MostrarDialogoConfirma("Marcado. Ao salvar as configurações, os arquivos serão gerados no próximo intervalo.");
        }

        /// <summary>
        /// Same logic as AtualizarTextosBalanca for the electronic label values.
        /// </summary>
        private void AtualizarTextosEtiquetas()
        {
            if (ConfiguracaoClientDto == null)
                return;

            var data = _forcarRegeneracaoEtiquetas ? DateTime.MinValue : ConfiguracaoClientDto.DataUltimaGeracaoEtiquetas;
            var falhas = _forcarRegeneracaoEtiquetas ? 0 : ConfiguracaoClientDto.TicksFalhaGeracaoEtiquetas;

            if (data == DateTime.MinValue)
                UltimaGeracaoEtiquetasTexto = "Ainda não regenerado";
            else
            {
                UltimaGeracaoEtiquetasTexto = string.Concat("Última geração: ", data.ToString("dd/MM/yyyy HH:mm"));
                if (falhas > 0)
                    UltimaGeracaoEtiquetasTexto += string.Concat(" (", falhas, " falha(s) consecutiva(s))");
            }

            TabelaPrecoEtiquetasTexto = string.IsNullOrEmpty(ConfiguracaoClientDto.TabelaPrecoEtiquetasDescricao)
                ? "Tabela de preço não configurada"
                : "Tabela de preço: " + ConfiguracaoClientDto.TabelaPrecoEtiquetasDescricao;
        }

        /// <summary>
        /// Same pattern as ForcarRegeneracaoBalanca: a confirmed request only sets the flag until
        /// the next save.
        /// </summary>
        private void ForcarRegeneracaoEtiquetas()
        {
            if (DialogoFactory.MostrarDialogoSimNao(
                    "Forçar nova geração dos arquivos de etiquetas eletrônicas?") !=
                System.Windows.MessageBoxResult.Yes)
                return;

            _forcarRegeneracaoEtiquetas = true;
            AtualizarTextosEtiquetas();
            DialogoFactory.MostrarDialogoConfirma(
                "Marcado. Ao salvar as configurações, os arquivos serão gerados no próximo intervalo.");
        }

        /// <summary>
        /// Both service calls run one after the other inside one background task. If either one
        /// throws, the task is faulted and both texts get the failure text. The continuation runs
        /// on the scheduler built from the caller's SynchronizationContext, so the property sets
        /// happen on the calling thread. TaskScheduler.FromCurrentSynchronizationContext throws
        /// when no context is current, so this must be called from a thread that has one.
        /// </summary>
        private void CarregarUltimasGeracoes()
        {
            // Read on the calling thread and captured by the lambda; an empty string is sent when
            // no company is logged in.
            string empresa = DadosSistema.EmpresaLogada?.CpfCnpj ?? string.Empty;
            IWService service = DadosSistema.GetService();

            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                // The service answers DateTime.MinValue when no generation is recorded, which the
                // continuation maps to the never-generated text.
                var rel = service.Canal<IAutomacaoModuleService, DateTime>(s => s.ObterUltimaGeracaoRelatorios(empresa));
                var fis = service.Canal<IAutomacaoModuleService, DateTime>(s => s.ObterUltimaGeracaoArquivosFiscais(empresa));
                return new { Relatorios = rel, Fiscais = fis };
            })
            .ContinueWith(task =>
            {
                if (task.IsFaulted)
                {
                    UltimaGeracaoRelatoriosTexto = "Não foi possível obter";
                    UltimaGeracaoArquivosFiscaisTexto = "Não foi possível obter";
                    return;
                }

                var relatorios = task.Result.Relatorios;
                var fiscais = task.Result.Fiscais;

                // Unlike the regeneration texts, no failure count is shown for the monthly
                // generations.
                UltimaGeracaoRelatoriosTexto = (relatorios == DateTime.MinValue)
                    ? "Ainda não gerado"
                    : "Última geração: " + relatorios.ToString("dd/MM/yyyy HH:mm");

                UltimaGeracaoArquivosFiscaisTexto = (fiscais == DateTime.MinValue)
                    ? "Ainda não gerado"
                    : "Última geração: " + fiscais.ToString("dd/MM/yyyy HH:mm");

            }, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Unlike the regeneration commands, this acts at once: after a Yes it asks the service to
        /// drop the current month's generation record. The year and month come from the local
        /// clock, so a run in month 7 of year Y sends (Y, 7). On an exception the error is shown
        /// and the text stays unchanged.
        /// </summary>
        private void ForcarGeracaoRelatorios()
        {
            var resultado = DialogoFactory.MostrarDialogoSimNao("Forçar nova geração de relatórios no próximo login deste terminal?");
            if (resultado != System.Windows.MessageBoxResult.Yes)
                return;

            string empresa = DadosSistema.EmpresaLogada?.CpfCnpj ?? string.Empty;
            var hoje = DateTime.Now;

            try
            {
                DadosSistema.GetService().Canal<IAutomacaoModuleService>(
                    s => s.RemoverGeracaoRelatoriosDoMes(empresa, hoje.Year, hoje.Month));

                // Set only after the service call returned without throwing.
                UltimaGeracaoRelatoriosTexto = "Geração pendente para o próximo login";
                DialogoFactory.MostrarDialogoConfirma("Registro removido. A geração ocorrerá no próximo login do terminal designado.");
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
        }

        /// <summary>
        /// Same flow as ForcarGeracaoRelatorios, but it removes the fiscal file record for the
        /// current month.
        /// </summary>
        private void ForcarGeracaoArquivosFiscais()
        {
            var resultado = DialogoFactory.MostrarDialogoSimNao("Forçar nova geração de arquivos fiscais no próximo login deste terminal?");
            if (resultado != System.Windows.MessageBoxResult.Yes)
                return;

            string empresa = DadosSistema.EmpresaLogada?.CpfCnpj ?? string.Empty;
            var hoje = DateTime.Now;

            try
            {
                DadosSistema.GetService().Canal<IAutomacaoModuleService>(
                    s => s.RemoverGeracaoArquivosFiscaisDoMes(empresa, hoje.Year, hoje.Month));

                UltimaGeracaoArquivosFiscaisTexto = "Geração pendente para o próximo login";
                DialogoFactory.MostrarDialogoConfirma("Registro removido. A geração ocorrerá no próximo login do terminal designado.");
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
        }

        /// <summary>
        /// Loads the report catalog once. The load flag is set before the work starts, so a repeat
        /// click does nothing, even after a failed load. The loader is shown here, and the finally
        /// block hides it whether the results are built or the task faulted. On a fault Relatorios
        /// stays as the empty collection from ProjectedAsViewModel.
        /// </summary>
        private void CarregarRelatorios()
        {
            if (_carregadoRelatorios)
                return;

            _carregadoRelatorios = true;
            LoaderProcessoService.MostrarLoader("Carregando relatórios...");

            // Saved keys as strings. A null list or null Valor gives an empty list, OfType<object>
            // drops null entries, and matching below uses exact string equality.
            var selecionados = Dto.RelatoriosGeracaoAutomatica?.Valor
                ?.OfType<object>().Select(x => x.ToString()).ToList() ?? new List<string>();

            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                // Runs on a thread pool thread; an exception here only surfaces as task.IsFaulted
                // in the continuation.
                return DadosSistema.ObterCatalogoRelatorios().ObterRelatorios().ToList();
            })
            .ContinueWith(task =>
            {
                try
                {
                    if (task.IsFaulted)
                        return;

                    // A report is pre-selected when its own key is in the saved list, and each
                    // template is pre-selected by the key that ObterChaveTemplate gives it.
                    // Reports and templates share one flat key list.
                    Relatorios = new ObservableCollection<RelatorioSelecionavelViewModel>(
                        task.Result.Select(r => new RelatorioSelecionavelViewModel(
                            r.Descricao,
                            r.Chave,
                            selecionados.Contains(r.Chave),
                            r.Templates.Select(t => new TemplateSelecionavelViewModel(t, r.ObterChaveTemplate(t), selecionados.Contains(r.ObterChaveTemplate(t)))))));
                }
                finally
                {
                    LoaderProcessoService.EsconderLoader();
                }
            }, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Unlike CarregarRelatorios, this runs synchronously on the calling thread with no loader.
        /// An exception from the catalog propagates after the load flag is already set.
        /// </summary>
        private void CarregarArquivosFiscais()
        {
            if (_carregadoArquivosFiscais)
                return;

            _carregadoArquivosFiscais = true;

            var selecionados = Dto.ArquivosFiscaisGeracaoAutomatica?.Valor
                ?.OfType<object>().Select(x => x.ToString()).ToList() ?? new List<string>();

            var itens = DadosSistema.ObterCatalogoArquivosFiscais().ObterItens().ToList();

            // Each catalog item is pre-selected when its key appears in the saved list.
            ArquivosFiscais = new ObservableCollection<ArquivoFiscalSelecionavelViewModel>(
                itens.Select(i => new ArquivoFiscalSelecionavelViewModel(
                    i.Descricao,
                    i.Chave,
                    selecionados.Contains(i.Chave))));
        }

        /// <summary>
        /// Only a ConfiguracaoDto is updated; any other type returns with no changes. Wrapper
        /// values always go into Automacao. The selection lists are written only if they were
        /// loaded. The per-terminal settings go through the client setters, which are skipped when
        /// the client is null. Forced regenerations reset the date to DateTime.MinValue and the
        /// failure count to zero, which AtualizarTextos reads as never generated.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var configuracaoDto = dto as ConfiguracaoDto;
            if (HelperObject.IsNull(configuracaoDto))
                return;

            // Dereferences the wrappers, so ProjectedAsViewModel must have run first.
            configuracaoDto.Automacao.DiaGeracaoAutomatica = DiaGeracaoAutomatica.Dto;
            configuracaoDto.Automacao.EnviarRelatoriosParaPortalContador = EnviarRelatoriosParaPortalContador.Dto;

            if (_carregadoRelatorios)
            {
                // The saved list holds the selected report keys first, then the selected template
                // keys of every report in collection order. For example, report A selected with
                // template A1, and report B unselected with template B1 selected, gives [A, A1,
                // B1]. A template keeps its place even when its report is unselected. The title is
                // copied from the original Dto and is null when that list was absent.
                configuracaoDto.Automacao.RelatoriosGeracaoAutomatica = new ListaDto()
                {
                    Titulo = Dto.RelatoriosGeracaoAutomatica?.Titulo,
                    Valor = Relatorios.Where(x => x.Selecionado).Select(x => x.Chave)
                        .Concat(Relatorios.SelectMany(x => x.Templates).Where(t => t.Selecionado).Select(t => t.Chave)).ToList()
                };
            }

            configuracaoDto.Automacao.DiaGeracaoArquivosFiscais = DiaGeracaoArquivosFiscais.Dto;
            configuracaoDto.Automacao.EnviarArquivosFiscaisParaPortalContador = EnviarArquivosFiscaisParaPortalContador.Dto;

            if (_carregadoArquivosFiscais)
            {
                // Only the selected keys are saved, in catalog order, with the title copied from
                // the original Dto.
                configuracaoDto.Automacao.ArquivosFiscaisGeracaoAutomatica = new ListaDto()
                {
                    Titulo = Dto.ArquivosFiscaisGeracaoAutomatica?.Titulo,
                    Valor = ArquivosFiscais.Where(x => x.Selecionado).Select(x => x.Chave).ToList()
                };
            }

            configuracaoDto.Automacao.IntervaloRegeneracaoBalancaMinutos = IntervaloRegeneracaoBalancaMinutos.Dto;
            configuracaoDto.Automacao.IntervaloRegeneracaoTerminalConsultaMinutos = IntervaloRegeneracaoTerminalConsultaMinutos.Dto;
            configuracaoDto.Automacao.IntervaloRegeneracaoEtiquetasMinutos = IntervaloRegeneracaoEtiquetasMinutos.Dto;

            // Without a client these per-terminal choices are not written anywhere.
            configuracaoDto.ConfiguracaoClient?.SetarGerarRelatoriosAutomaticamenteNesteTerminal(GerarRelatoriosAutomaticamenteNesteTerminal);
            configuracaoDto.ConfiguracaoClient?.SetarGerarArquivosFiscaisAutomaticamenteNesteTerminal(GerarArquivosFiscaisAutomaticamenteNesteTerminal);
            configuracaoDto.ConfiguracaoClient?.SetarGerarArquivosBalancaAutomaticamenteNesteTerminal(GerarArquivosBalancaAutomaticamenteNesteTerminal);
            configuracaoDto.ConfiguracaoClient?.SetarGerarArquivosTerminalConsultaAutomaticamenteNesteTerminal(GerarArquivosTerminalConsultaAutomaticamenteNesteTerminal);
            configuracaoDto.ConfiguracaoClient?.SetarGerarArquivosEtiquetasAutomaticamenteNesteTerminal(GerarArquivosEtiquetasAutomaticamenteNesteTerminal);

            // DateTime.MinValue together with zero failures is the never-generated state that
            // AtualizarTextosBalanca recognizes.
            if (_forcarRegeneracaoBalanca)
            {
                configuracaoDto.ConfiguracaoClient?.SetarDataUltimaGeracaoBalanca(DateTime.MinValue);
                configuracaoDto.ConfiguracaoClient?.SetarTicksFalhaGeracaoBalanca(0);
            }

            if (_forcarRegeneracaoTerminalConsulta)
            {
                configuracaoDto.ConfiguracaoClient?.SetarDataUltimaGeracaoTerminalConsulta(DateTime.MinValue);
                configuracaoDto.ConfiguracaoClient?.SetarTicksFalhaGeracaoTerminalConsulta(0);
            }

            if (_forcarRegeneracaoEtiquetas)
            {
                configuracaoDto.ConfiguracaoClient?.SetarDataUltimaGeracaoEtiquetas(DateTime.MinValue);
                configuracaoDto.ConfiguracaoClient?.SetarTicksFalhaGeracaoEtiquetas(0);
            }

            // The base receives the reference already cast to ConfiguracaoDto.
            base.AtualizarDto(ref configuracaoDto);
        }

        /// <summary>
        /// Always valid; the day and interval values are not checked in this class.
        /// </summary>
        public override bool Valido => true;
    }
}
