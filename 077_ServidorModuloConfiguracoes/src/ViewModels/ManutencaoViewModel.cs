/*
 * A WPF view model for a server maintenance screen that exposes one bindable command per
 * maintenance operation: stock and cost corrections, product deactivation, file import and export,
 * fiscal sequence resets, image resizing, collection import and export, and purging old shifts or
 * table accounts. Most operations follow the same path: optional Yes/No confirmations on the
 * calling thread, MostrarProgressBar set to Visible, the service call run on a BackgroundWorker or
 * a Task, then a completion step that collapses the bar and shows either the exception or a result
 * dialog. The injected services do the actual work. ConfiguracaoServidor supplies the company id
 * that scopes most calls, plus the logged user and support flag used by CanExecute predicates. The
 * bindable dates, flag and reference are read by the workers when they run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Microsoft.Win32;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.Util;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Servidor.Infra.Interfaces;
using Servidor.Modulo.Configuracoes.Models;
using Servidor.Modulo.Configuracoes.Services;

namespace Servidor.Modulo.Configuracoes.ViewModels
{
    /// <summary>
    /// Screen model whose public surface is the set of ICommand properties plus a few bindable
    /// inputs (cut-off dates, a zero-balance flag, a product reference) and the progress-bar
    /// visibility. All commands are created once in the constructor and never reassigned inside the
    /// class.
    /// </summary>
    public class ManutencaoViewModel : ServicoViewModelBase<ConfiguracaoServidorDto>
    {
        /// <summary>
        /// Used only by RevalidarChavePaf and ExcluirRegistrosPaf.
        /// </summary>
        private readonly IPafService _pafService;
        /// <summary>
        /// Receives most of the maintenance calls. Methods returning a string have that string
        /// shown verbatim to the user as the result message.
        /// </summary>
        private readonly IManutencaoService _manutencaoService;
        /// <summary>
        /// Writes and reads collection files by name. It is used by ExportarColecao,
        /// ImportarColecao, and the optional pre-delete exports in ExcluirTurnos and
        /// ExcluirMesasContasCliente.
        /// </summary>
        private readonly IImportarExportarService _importarExportarService;
        /// <summary>
        /// Source of Empresa (id, and the main address UF used for the products export),
        /// AutorizacaoUsuarioLogado.NomeUsuario for import auditing, and UsuarioSuporteLogado for
        /// command gating.
        /// </summary>
        private readonly ConfiguracaoServidor _configuracaoServidor;
        /// <summary>
        /// These labels are both shown in the cost-recalculation combo and compared in
        /// RecalcularCustoMedio. Editing the text changes the shown option, the comparison and the
        /// final message together.
        /// </summary>
        private const string TodosProdutos = "Todos os produtos";
        private const string ProdutoLoteGradeSerial = "Produtos com lote/grade/serial";
        /// <summary>
        /// Its Iniciado flag gates ExportarSchemasCommand, and it performs the schema export
        /// itself.
        /// </summary>
        private readonly IBackupService _backupService;

        /// <summary>
        /// Stores the dependencies, sets the default cut-off dates, and builds every command.
        /// CanExecute lambdas capture the configuracaoServidor parameter rather than the field, but
        /// both refer to the same object.
        /// </summary>
        public ManutencaoViewModel(ConfiguracaoServidor configuracaoServidor, IManutencaoService manutencaoService, IPafService pafService, IImportarExportarService importarExportarService, IBackupService backupService)
        {
            _manutencaoService = manutencaoService;
            _configuracaoServidor = configuracaoServidor;
            _pafService = pafService;
            _importarExportarService = importarExportarService;
            _backupService = backupService;

            // Default cut-off for DesativarProdutos is one year before construction. For example,
            // a screen opened on a given day proposes deactivating products whose last sale is
            // older than that day a year earlier.
            DataUltimaMovimentacao = DateTime.Now.AddYears(-1);

            // Default cut-off for ExcluirTurnos is three months before construction.
            DataTurno = DateTime.Now.AddMonths(-3);

            // Commands built without a CanExecute delegate carry no gate of their own.
            ReplicarProdutosServicosCommand = new DelegateCommand(ReplicarEstoque);
            AjustarQuantidadeReservadaCommand = new DelegateCommand(AjustarQuantidadeReservada);
            RecriarIdentificadoresCommand = new DelegateCommand(RecriarIdentificadores);
            RecalcularCustoMedioCommand = new DelegateCommand(RecalcularCustoMedio);
            RecalcularDatasUltimaMovimentacaoCommand = new DelegateCommand(RecalcularDatasUltimaMovimentacao);
            DesativarProdutosCommand = new DelegateCommand(DesativarProdutos);
            ExportarArquivoProdutosCommand = new DelegateCommand(ExportarArquivoProdutosServicos);
            ImportarArquivoProdutosPrecosCommand = new DelegateCommand(ImportarArquivoProdutosPrecos);
            ExportarArquivoDivergenciaEstoqueFisicoCommand = new DelegateCommand(ExportarArquivoDivergenciaEstoqueFisico);
            ExcluirEstoqueFisicoDivergenteCommand = new DelegateCommand(ExcluirEstoqueFisicoDivergente);
            // The same AjustarEstoque method backs two commands: true restricts it to stocks with
            // divergence and skips the warning dialog, false processes all stocks after a
            // confirmation. Both are enabled only while a support user is logged in.
            AjustarEstoqueCommand = new DelegateCommand(() => AjustarEstoque(true), () => configuracaoServidor.UsuarioSuporteLogado);
            AjustarTodosEstoquesCommand = new DelegateCommand(() => AjustarEstoque(false), () => configuracaoServidor.UsuarioSuporteLogado);
            // This command and the next three require both a support login and
            // AmbienteTeste.IsValid. The PAF pair uses AsyncCommand, so the returned Task is what
            // the command waits on.
            ImportarArquivoProdutosEstoqueCommand = new DelegateCommand(ImportarArquivoProdutosEstoque, () => configuracaoServidor.UsuarioSuporteLogado && AmbienteTeste.IsValid);
            CriarAlteracoesPrecoCommand = new DelegateCommand(CriarAlteracoesPreco, () => configuracaoServidor.UsuarioSuporteLogado && AmbienteTeste.IsValid);
            RevalidarChavePafCommand = new AsyncCommand(RevalidarChavePaf, () => configuracaoServidor.UsuarioSuporteLogado && AmbienteTeste.IsValid);
            ExcluirRegistrosPafCommand = new AsyncCommand(ExcluirRegistrosPaf, () => configuracaoServidor.UsuarioSuporteLogado && AmbienteTeste.IsValid);
            // Every export command passes a list of collection names, even when it holds a single
            // name. Each import command passes exactly one name, which ImportarColecao uses both
            // to check the chosen file name and to pick its switch branch.
            ExportarColecaoRelacoesDadosFornecedorEntradaCommand = new DelegateCommand(() => ExportarColecao(new List<string>() { "RelacoesDadosFornecedorEntrada" }));
            ImportarColecaoRelacoesDadosFornecedorEntradaCommand = new DelegateCommand(() => ImportarColecao("RelacoesDadosFornecedorEntrada"));
            ZerarNsuNfeCommand = new AsyncCommand(ZerarNsuNfe);
            LimparHoraUltimaConsultaNfeCommand = new AsyncCommand(LimparHoraUltimaConsultaNfe);
            ZerarNsuCteCommand = new AsyncCommand(ZerarNsuCte);
            LimparHoraUltimaConsultaCteCommand = new AsyncCommand(LimparHoraUltimaConsultaCte);
            RedimensionarImagensProdutoServicoCommand = new DelegateCommand(RedimensionarImagensProdutoServico);
            RedimensionarImagensMenuRapidoCommand = new DelegateCommand(RedimensionarImagensMenuRapido);
            ExportarColecaoPerfisCommand = new DelegateCommand(() => ExportarColecao(new List<string>() { "Perfis" }));
            ImportarColecaoPerfisCommand = new DelegateCommand(() => ImportarColecao("Perfis"));
            // The CanExecute of () => true keeps this AsyncCommand always enabled. The same
            // pattern is used for ExcluirMesasContasClienteCommand.
            ExcluirTurnosCommand = new AsyncCommand(ExcluirTurnos, () => true);
            ImportarColecaoTurnosCommand = new DelegateCommand(() => ImportarColecao("Turnos"));
            ImportarColecaoTurnosLancamentosCommand = new DelegateCommand(() => ImportarColecao("TurnosLancamentos"));
            // Exports OperacoesFiscais alongside TributacoesEstadual. The matching import in
            // ImportarColecao refuses to run unless an OperacoesFiscais.json is found under the
            // folder of the selected file, and it imports that file first.
            ExportarColecaoTributacaoEstadualCommand = new DelegateCommand(() => ExportarColecao(new List<string>() { "OperacoesFiscais", "TributacoesEstadual" }));
            ImportarColecaoTributacaoEstadualCommand = new DelegateCommand(() => ImportarColecao("TributacoesEstadual"));
            // The IBS/CBS export also writes OperacoesFiscais, but its import name has no case of
            // its own in ImportarColecao. It therefore falls into the default branch, which
            // imports only the selected file, with the third argument false and no confirmation.
            ExportarColecaoTributacaoIbsCbsCommand = new DelegateCommand(() => ExportarColecao(new List<string>() { "OperacoesFiscais", "TributacoesIbsCbs" }));
            ImportarColecaoTributacaoIbsCbsCommand = new DelegateCommand(() => ImportarColecao("TributacoesIbsCbs"));
            ExportarColecaoModelosEmailCommand = new DelegateCommand(() => ExportarColecao(new List<string>() { "EmailsModelo" }));
            ImportarColecaoModelosEmailCommand = new DelegateCommand(() => ImportarColecao("EmailsModelo"));
            ExportarColecaoModelosWhatsAppCommand = new DelegateCommand(() => ExportarColecao(new List<string>() { "MensagensWhatsappModelo" }));
            ImportarColecaoModelosWhatsAppCommand = new DelegateCommand(() => ImportarColecao("MensagensWhatsappModelo"));
            ExportarColecaoPlanoContaCommand = new DelegateCommand(() => ExportarColecao(new List<string>() { "PlanosConta" }));
            ImportarColecaoPlanoContaCommand = new DelegateCommand(() => ImportarColecao("PlanosConta"));
            ExportarColecaoCentroCustoCommand = new DelegateCommand(() => ExportarColecao(new List<string>() { "CentrosCusto" }));
            ImportarColecaoCentroCustoCommand = new DelegateCommand(() => ImportarColecao("CentrosCusto"));
            ExportarColecaoFatoresConversaoCommand = new DelegateCommand(() => ExportarColecao(new List<string>() { "FatoresConversao" }));
            ImportarColecaoFatoresConversaoCommand = new DelegateCommand(() => ImportarColecao("FatoresConversao"));
            ExportarColecaoFormasPagamentoCommand = new DelegateCommand(() => ExportarColecao(new List<string>() { "FormasPagamento" }));
            ImportarColecaoFormasPagamentoCommand = new DelegateCommand(() => ImportarColecao("FormasPagamento"));
            RecalcularSaldoContasCommand = new DelegateCommand(RecalcularSaldoContas);
            // Enabled only while the backup service reports Iniciado and the operating system is
            // 64-bit.
            ExportarSchemasCommand = new AsyncCommand(ExportarSchemas, () => _backupService.Iniciado && Environment.Is64BitOperatingSystem);
            ExcluirMesasContasClienteCommand = new AsyncCommand(ExcluirMesasContasCliente, () => true);
            // Default cut-off for ExcluirMesasContasCliente is three months before construction.
            DataMesasContasCliente = DateTime.Now.AddMonths(-3);
            // The progress bar starts hidden. Each operation sets it Visible when it starts and
            // Collapsed when it finishes or fails.
            MostrarProgressBar = Visibility.Collapsed;
        }

        /// <summary>
        /// Runs the product replication on a worker thread and shows the string returned by the
        /// service as the result message. There is no confirmation beforehand.
        /// </summary>
        private void ReplicarEstoque()
        {
            MostrarProgressBar = Visibility.Visible;

            var backGround = new BackgroundWorker();
            // Captured by both lambdas. It is assigned in DoWork and read only in
            // RunWorkerCompleted, which runs after DoWork has finished, so the completion handler
            // sees the final value.
            var resultado = string.Empty;
            backGround.DoWork += (sender, args) =>
            {
                resultado = _manutencaoService.ReplicarProdutos();
            };

            // BackgroundWorker raises this event on the WPF dispatcher that started it, so the
            // bindable property and the dialogs are touched from the UI thread.
            backGround.RunWorkerCompleted += (sender, args) =>
            {
                MostrarProgressBar = Visibility.Collapsed;
                // An exception thrown by the service call inside DoWork is caught by
                // BackgroundWorker and delivered here as args.Error instead of crashing the
                // worker.
                if (args.Error != null)
                {
                    args.Error.ShowLastException();
                }
                else
                {
                    // The success dialog goes through DormirSync with 300, the same call every
                    // completion handler in this class uses before showing its result.
                    DormirSync(300, () => DialogoFactory.MostrarDialogoConfirma(resultado, false));
                }
            };

            backGround.RunWorkerAsync();
        }

        /// <summary>
        /// Same worker pattern as ReplicarEstoque, but the service returns nothing, so a fixed
        /// confirmation text is shown on success.
        /// </summary>
        private void AjustarQuantidadeReservada()
        {
            MostrarProgressBar = Visibility.Visible;

            var backGround = new BackgroundWorker();

            backGround.DoWork += (sender, args) =>
            {
                _manutencaoService.AjustarQuantidadeReservada();
            };

            backGround.RunWorkerCompleted += (sender, args) =>
            {
                MostrarProgressBar = Visibility.Collapsed;
                if (args.Error != null)
                {
                    args.Error.ShowLastException();
                }
                else
                {
                    DormirSync(300, () => DialogoFactory.MostrarDialogoConfirma("Quantidade reservada ajustada!", false));
                }
            };

            backGround.RunWorkerAsync();
        }

        /// <summary>
        /// Same worker pattern with a fixed success message. No confirmation is asked before
        /// calling the service.
        /// </summary>
        private void RecriarIdentificadores()
        {
            MostrarProgressBar = Visibility.Visible;

            var backGround = new BackgroundWorker();

            backGround.DoWork += (sender, args) =>
            {
                _manutencaoService.RecriarIdentificadores();
            };

            backGround.RunWorkerCompleted += (sender, args) =>
            {
                MostrarProgressBar = Visibility.Collapsed;
                if (args.Error != null)
                {
                    args.Error.ShowLastException();
                }
                else
                {
                    DormirSync(300, () => DialogoFactory.MostrarDialogoConfirma("Identificadores recriados!", false));
                }
            };

            backGround.RunWorkerAsync();
        }

        /// <summary>
        /// Asks whether to recalculate average cost for lot/grid/serial products only or for all
        /// products, then runs the recalculation in the background. The combo receives a dictionary
        /// keyed 1 and 2 and is told to display "Value", so the chosen entry's Value is the label
        /// text.
        /// </summary>
        private void RecalcularCustoMedio()
        {
            var tipoEstoque = DialogoFactory.MostrarDialogoComboBox(
                "Recalcular custo médio para:",
                "Custo médio",
                new Dictionary<int, string> { { 1, ProdutoLoteGradeSerial }, { 2, TodosProdutos } },
                "Value",
                true);
            // A dismissed combo (null result) or an entry with no text ends the method before the
            // progress bar is shown, so nothing changes on screen.
            if (tipoEstoque.IsNull() || string.IsNullOrEmpty(tipoEstoque.Value))
                return;

            MostrarProgressBar = Visibility.Visible;

            var backGround = new BackgroundWorker();

            backGround.DoWork += (sender, args) =>
            {
                _manutencaoService.RecalcularCustoMedio(tipoEstoque.Value.Equals(TodosProdutos));
            };

            backGround.RunWorkerCompleted += (sender, args) =>
            {
                MostrarProgressBar = Visibility.Collapsed;
                if (args.Error != null)
                {
                    args.Error.ShowLastException();
                }
                else
                {
                    DormirSync(300, () => DialogoFactory.MostrarDialogoConfirma(string.Format("Custo médio de {0} recalculados!", tipoEstoque.Value.ToLower()), false));
                }
            };

            backGround.RunWorkerAsync();
        }
        /// <summary>
        /// Asks for confirmation, because the service walks the whole movement history, then runs
        /// the recalculation and reports how many stock records it updated.
        /// </summary>
        private void RecalcularDatasUltimaMovimentacao()
        {
            if (DialogoFactory.MostrarDialogoSimNao("Este processo percorre o histórico de movimentações de todos os produtos e pode demorar. Deseja continuar?", false) != MessageBoxResult.Yes)
                return;

            MostrarProgressBar = Visibility.Visible;

            // Holds the count returned by the service. It stays 0 when the worker fails, but in
            // that case the error branch is taken and the count is not shown.
            var atualizados = 0;

            var backGround = new BackgroundWorker();
            backGround.DoWork += (sender, args) =>
            {
                atualizados = _manutencaoService.RecalcularDatasUltimaMovimentacao();
            };

            backGround.RunWorkerCompleted += (sender, args) =>
            {
                MostrarProgressBar = Visibility.Collapsed;
                if (args.Error != null)
                {
                    args.Error.ShowLastException();
                }
                else
                {
                    DormirSync(300, () => DialogoFactory.MostrarDialogoConfirma(string.Format("Datas de última compra e venda recalculadas em {0} estoques!", atualizados), false));
                }
            };

            backGround.RunWorkerAsync();
        }

        /// <summary>
        /// Deactivates products whose last sale is older than DataUltimaMovimentacao, and
        /// optionally only those with a zero balance. It asks twice: first a generic backup
        /// warning, then a summary of the exact criteria. Answering anything but Yes to either
        /// dialog aborts before any work starts.
        /// </summary>
        private void DesativarProdutos()
        {
            if (DialogoFactory.MostrarDialogoSimNao("Atenção! É recomendado realizar um backup da base de dados antes de prosseguir, uma vez que este processo é irreversível. Deseja continuar?", false) != MessageBoxResult.Yes)
                return;

            // The second question is built from the current SomenteQuantidadeZerada flag. The date
            // is formatted with FormatoData.DataBanco, so the user sees the same cut-off that is
            // passed to the service.
            if (DialogoFactory.MostrarDialogoSimNao(SomenteQuantidadeZerada ? string.Format("Desativar produtos com última venda anterior a {0} e quantidade saldo igual a 0 (zero)?", DataUltimaMovimentacao.FormatarData(FormatoData.DataBanco)) : string.Format("Desativar produtos com última venda anterior a {0}?", DataUltimaMovimentacao.FormatarData(FormatoData.DataBanco)), false) != MessageBoxResult.Yes)
                return;

            MostrarProgressBar = Visibility.Visible;

            var backGround = new BackgroundWorker();
            var resultado = string.Empty;

            backGround.DoWork += (sender, args) =>
            {
                // The date and flag are read from the bindable properties inside DoWork, on the
                // worker thread, and the service's returned text becomes the result dialog.
                resultado = _manutencaoService.DesativarProdutos(DataUltimaMovimentacao, SomenteQuantidadeZerada);
            };

            backGround.RunWorkerCompleted += (sender, args) =>
            {
                MostrarProgressBar = Visibility.Collapsed;
                if (args.Error != null)
                {
                    args.Error.ShowLastException();
                }
                else
                {
                    DormirSync(300, () => DialogoFactory.MostrarDialogoConfirma(resultado, false));
                }
            };

            backGround.RunWorkerAsync();
        }

        /// <summary>
        /// Bound input for DesativarProdutos. When true, only products with a zero balance are
        /// deactivated and the confirmation text mentions it. GetProperty and SetProperty store the
        /// value in the base class and raise change notification for the view.
        /// </summary>
        public bool SomenteQuantidadeZerada
        {
            get { return GetProperty(() => SomenteQuantidadeZerada); }
            set { SetProperty(() => SomenteQuantidadeZerada, value); }
        }

        /// <summary>
        /// Cut-off date for DesativarProdutos, initialised one year back by the constructor.
        /// </summary>
        public DateTime DataUltimaMovimentacao
        {
            get { return GetProperty(() => DataUltimaMovimentacao); }
            set { SetProperty(() => DataUltimaMovimentacao, value); }
        }

        /// <summary>
        /// Builds a products and services file on the user's Desktop from the service's export
        /// list, then offers to open the folder in Explorer.
        /// </summary>
        private void ExportarArquivoProdutosServicos()
        {
            MostrarProgressBar = Visibility.Visible;

            // The Desktop path is resolved once on the calling thread and shared by the worker and
            // the completion dialog.
            var caminho = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

            var backGround = new BackgroundWorker();
            backGround.DoWork += (sender, args) =>
            {
                // The query is scoped by the UF IBGE code of the company's main address and by the
                // company id as a string. ToListEmptyWhenNull turns a null result into an empty
                // list, so the count check below also covers null.
                var produtos = _manutencaoService.ObterProdutosParaExportarArquivo(
                    _configuracaoServidor.Empresa.EnderecoPrincipal.Municipio.UF.CodigoIbge,
                    _configuracaoServidor.Empresa.Id.ToStringEmptyWhenNull()).ToListEmptyWhenNull();
                // Throwing inside DoWork routes this message to args.Error, so the user sees it
                // through ShowLastException and no file is written.
                if (produtos.Count == 0)
                {
                    throw new Exception("Nenhum produto foi encontrado.");
                }

                // The file writer is used through its type rather than an instance. Criar,
                // SetarCaminho, each Adicionar and then Salvar are called in this order, and the
                // content built in between is saved only by the final Salvar.
                ArquivoProdutosServicosService.Criar();
                ArquivoProdutosServicosService.SetarCaminho(caminho);
                foreach (var produto in produtos)
                {
                    ArquivoProdutosServicosService.Adicionar(produto);
                }

                ArquivoProdutosServicosService.Salvar();
            };

            backGround.RunWorkerCompleted += (sender, args) =>
            {
                MostrarProgressBar = Visibility.Collapsed;
                if (args.Error != null)
                {
                    args.Error.ShowLastException();
                }
                else
                {
                    DormirSync(300, () =>
                    {
                        // The question embeds the Desktop path. Explorer is launched only on Yes.
                        if (DialogoFactory.MostrarDialogoSimNao(string.Format("Arquivo gerado com sucesso em  {0}. Abrir o diretório?", caminho), false) == MessageBoxResult.Yes)
                        {
                            System.Diagnostics.Process.Start("explorer.exe", caminho);
                        }
                    });
                }
            };

            backGround.RunWorkerAsync();
        }

        /// <summary>
        /// Runs the price-file import in the background, then writes the service's per-record
        /// results to ArquivoRetorno.txt on the Desktop. The dialog text depends on whether any
        /// result is an error.
        /// </summary>
        private void ImportarArquivoProdutosPrecos()
        {
            MostrarProgressBar = Visibility.Visible;

            var backGround = new BackgroundWorker();

            // Collects the RetornoInformacaoErro items from the service. It is filled on the
            // worker thread and read in the completion handler after DoWork ends.
            var resultado = new List<RetornoInformacaoErro>();
            backGround.DoWork += (sender, args) =>
            {
                // Exceptions here are shown from inside DoWork and swallowed, so args.Error stays
                // null. The completion handler then takes the success path with whatever resultado
                // holds; when nothing was added, that is the "no adjustment" message.
                try
                {
                    var arquivo = ArquivoRetornoProdutoServico.Criar();
                    // A null result from ArquivoRetornoProdutoServico.Criar skips the service
                    // call, which leaves resultado empty.
                    if (arquivo.IsNotNull())
                        resultado.AddRange(_manutencaoService.AjustarPrecos(arquivo.Registros, _configuracaoServidor.AutorizacaoUsuarioLogado.NomeUsuario));
                }
                catch (Exception ex)
                {
                    ex.ShowLastException();
                }
            };

            backGround.RunWorkerCompleted += (sender, args) =>
            {
                MostrarProgressBar = Visibility.Collapsed;
                if (args.Error != null)
                {
                    args.Error.ShowLastException();
                }
                else
                {
                    DormirSync(300, () =>
                    {
                        // With at least one result, each item's Informacao is written as one line
                        // of ArquivoRetorno.txt on the Desktop. File.WriteAllLines replaces any
                        // earlier file with that name.
                        if (resultado.Any())
                        {
                            var caminho = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "ArquivoRetorno.txt");
                            File.WriteAllLines(caminho, resultado.Select(x => x.Informacao));

                            // A single item with IsErro set is enough to switch to the error
                            // message, even if every other record succeeded.
                            if (resultado.Any(x => x.IsErro))
                                DialogoFactory.MostrarDialogoConfirma("Ocorreram erros ao importar. Verifique o arquivo " + caminho, false);
                            else
                                DialogoFactory.MostrarDialogoConfirma("Cadastros atualizados com sucesso! Verifique o resultado no arquivo " + caminho, false);
                        }
                        else
                        {
                            DialogoFactory.MostrarDialogoConfirma("Nenhum ajuste de estoque foi realizado.", false);
                        }
                    });
                }
            };

            backGround.RunWorkerAsync();
        }

        /// <summary>
        /// Exports products whose physical stock diverges, for the current company, to a file on
        /// the Desktop. It mirrors ExportarArquivoProdutosServicos, including the empty-list
        /// exception that becomes the error dialog.
        /// </summary>
        private void ExportarArquivoDivergenciaEstoqueFisico()
        {
            MostrarProgressBar = Visibility.Visible;

            var caminho = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

            var backGround = new BackgroundWorker();
            backGround.DoWork += (sender, args) =>
            {
                var produtos = _manutencaoService.ExportarArquivoDivergenciaEstoqueFisico(
                    _configuracaoServidor.Empresa.Id.ToStringEmptyWhenNull()).ToListEmptyWhenNull();
                if (produtos.Count == 0)
                {
                    throw new Exception("Nenhum produto foi encontrado.");
                }

                ArquivoProdutosDivergentesService.Criar();
                // The path is looked up again here, and it resolves to the same Desktop folder
                // held in caminho, which the completion dialog shows.
                ArquivoProdutosDivergentesService.SetarCaminho(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
                foreach (var produto in produtos)
                {
                    ArquivoProdutosDivergentesService.Adicionar(produto);
                }

                ArquivoProdutosDivergentesService.Salvar();
            };

            backGround.RunWorkerCompleted += (sender, args) =>
            {
                MostrarProgressBar = Visibility.Collapsed;
                if (args.Error != null)
                {
                    args.Error.ShowLastException();
                }
                else
                {
                    DormirSync(300, () =>
                    {
                        if (DialogoFactory.MostrarDialogoSimNao(string.Format("Arquivo gerado com sucesso em  {0}. Abrir o diretório?", caminho), false) == MessageBoxResult.Yes)
                        {
                            System.Diagnostics.Process.Start("explorer.exe", caminho);
                        }
                    });
                }
            };

            backGround.RunWorkerAsync();
        }

        /// <summary>
        /// Deletes the divergent physical stock records of the current company. No confirmation is
        /// asked, and the only feedback is a fixed completion message or the error.
        /// </summary>
        private void ExcluirEstoqueFisicoDivergente()
        {
            MostrarProgressBar = Visibility.Visible;

            var backGround = new BackgroundWorker();
            backGround.DoWork += (sender, args) =>
            {
                _manutencaoService.ExcluirEstoqueFisicoDivergente(
                    _configuracaoServidor.Empresa.Id.ToStringEmptyWhenNull());
            };

            backGround.RunWorkerCompleted += (sender, args) =>
            {
                MostrarProgressBar = Visibility.Collapsed;
                if (args.Error != null)
                {
                    args.Error.ShowLastException();
                }
                else
                {
                    DormirSync(300, () =>
                    {
                        DialogoFactory.MostrarDialogoConfirma("Processo concluído!", false);
                    });
                }
            };

            backGround.RunWorkerAsync();
        }

        /// <summary>
        /// Optional product reference passed to AjustarEstoque. A null value is sent as an empty
        /// string through ToStringEmptyWhenNull.
        /// </summary>
        public string ProdutoServicoEmpresaReferencia
        {
            get { return GetProperty(() => ProdutoServicoEmpresaReferencia); }
            set { SetProperty(() => ProdutoServicoEmpresaReferencia, value); }
        }

        /// <summary>
        /// Shared by the two stock-adjustment commands. The argument selects divergent stocks only
        /// (true) or every stock (false), and the service's returned text is shown as the result.
        /// </summary>
        private void AjustarEstoque(bool apenasEstoquesComDivergencia)
        {
            // The && short-circuits, so the irreversibility warning appears only for the
            // all-stocks run. A run restricted to divergent stocks starts without any question.
            if (!apenasEstoquesComDivergencia && DialogoFactory.MostrarDialogoSimNao("Este processo pode durar vários minutos e é irreversível. Deseja continuar?", false) != MessageBoxResult.Yes)
                return;

            MostrarProgressBar = Visibility.Visible;

            var backGround = new BackgroundWorker();
            var resultado = string.Empty;
            backGround.DoWork += (sender, args) =>
            {
                // The company id and ProdutoServicoEmpresaReferencia are read inside DoWork, so
                // the reference used is whatever the view holds when the worker starts.
                resultado = _manutencaoService.AjustarEstoque(_configuracaoServidor.Empresa.Id, apenasEstoquesComDivergencia, ProdutoServicoEmpresaReferencia.ToStringEmptyWhenNull());
            };

            backGround.RunWorkerCompleted += (sender, args) =>
            {
                MostrarProgressBar = Visibility.Collapsed;
                if (args.Error != null)
                {
                    args.Error.ShowLastException();
                }
                else
                {
                    DormirSync(300, () => DialogoFactory.MostrarDialogoConfirma(resultado, false));
                }
            };

            backGround.RunWorkerAsync();
        }

        /// <summary>
        /// Imports a stock file and applies it through AjustarEstoques, then reports per-record
        /// results through ArquivoRetorno.txt exactly as the price import does.
        /// </summary>
        private void ImportarArquivoProdutosEstoque()
        {
            MostrarProgressBar = Visibility.Visible;
            var backGround = new BackgroundWorker();
            var resultado = new List<RetornoInformacaoErro>();
            backGround.DoWork += (sender, args) =>
            {
                ArquivoRetornoProdutoServico arquivo;
                // Only the file creation is guarded. A failure there shows "Erro no arquivo!" with
                // the exception message from the worker thread and returns, which leaves resultado
                // empty, so the completion shows "Nenhum ajuste de estoque foi realizado.".
                // Exceptions from AjustarEstoques are not caught and reach args.Error.
                try
                {
                    arquivo = ArquivoRetornoProdutoServico.Criar();
                }
                catch (Exception ex)
                {
                    DialogoFactory.MostrarDialogoConfirma(string.Format("Erro no arquivo! {0}{1}", Environment.NewLine, ex.Message), false);
                    return;
                }

                // The records are applied with the logged user's name.
                if (arquivo.IsNotNull())
                    resultado.AddRange(_manutencaoService.AjustarEstoques(arquivo.Registros, _configuracaoServidor.AutorizacaoUsuarioLogado.NomeUsuario));
            };

            backGround.RunWorkerCompleted += (sender, args) =>
            {
                MostrarProgressBar = Visibility.Collapsed;
                if (args.Error != null)
                {
                    args.Error.ShowLastException();
                }
                else
                {
                    DormirSync(300, () =>
                    {
                        if (resultado.Any())
                        {
                            var caminho = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "ArquivoRetorno.txt");
                            File.WriteAllLines(caminho, resultado.Select(x => x.Informacao));

                            if (resultado.Any(x => x.IsErro))
                                DialogoFactory.MostrarDialogoConfirma("Ocorreram erros ao importar. Verifique o arquivo " + caminho, false);
                            else
                                DialogoFactory.MostrarDialogoConfirma("Cadastros atualizados com sucesso! Verifique o resultado no arquivo " + caminho, false);
                        }
                        else
                        {
                            DialogoFactory.MostrarDialogoConfirma("Nenhum ajuste de estoque foi realizado.", false);
                        }
                    });
                }
            };

            backGround.RunWorkerAsync();
        }

        /// <summary>
        /// Calls the service's price-change creation in the background with no arguments or
        /// confirmation, and shows a fixed message on success.
        /// </summary>
        private void CriarAlteracoesPreco()
        {
            MostrarProgressBar = Visibility.Visible;

            var backGround = new BackgroundWorker();

            backGround.DoWork += (sender, args) =>
            {
                _manutencaoService.CriarAlteracoesPreco();
            };

            backGround.RunWorkerCompleted += (sender, args) =>
            {
                MostrarProgressBar = Visibility.Collapsed;
                if (args.Error != null)
                {
                    args.Error.ShowLastException();
                }
                else
                {
                    DormirSync(300, () => DialogoFactory.MostrarDialogoConfirma("Processo concluído!", false));
                }
            };

            backGround.RunWorkerAsync();
        }

        /// <summary>
        /// Task-based variant used by the PAF and NSU commands. The work runs on the thread pool
        /// through Task.Run. The continuation runs whether the work faulted or not, and is wrapped
        /// in ThreadPrincipal.Executar for the UI updates. The returned task is the continuation,
        /// so the AsyncCommand completes after the result has been handled.
        /// </summary>
        private Task RevalidarChavePaf()
        {
            MostrarProgressBar = Visibility.Visible;
            return Task.Run(() => { _pafService.RecriarChavePafCadastros(_configuracaoServidor.Empresa.Id); })
                       .ContinueWith(task => ThreadPrincipal.Executar(() =>
                                                                      {
                                                                          MostrarProgressBar = Visibility.Collapsed;
                                                                          // A fault is observed here through task.Exception,
                                                                          // an AggregateException wrapping the service error,
                                                                          // so it is not rethrown to the command.
                                                                          if (task.IsFaulted)
                                                                          {
                                                                              task.Exception.ShowLastException();
                                                                          }
                                                                          else
                                                                          {
                                                                              DialogoFactory.MostrarDialogoConfirma("Concluído!", false);
                                                                          }
                                                                      }));
        }

        /// <summary>
        /// Same Task.Run plus continuation shape. Unlike the other calls, this service call
        /// receives no company id.
        /// </summary>
        private Task ExcluirRegistrosPaf()
        {
            MostrarProgressBar = Visibility.Visible;
            return Task.Run(() => { _pafService.ExcluirRegistrosPaf(); })
                       .ContinueWith(task => ThreadPrincipal.Executar(() =>
                                                                      {
                                                                          MostrarProgressBar = Visibility.Collapsed;
                                                                          if (task.IsFaulted)
                                                                          {
                                                                              task.Exception.ShowLastException();
                                                                          }
                                                                          else
                                                                          {
                                                                              DialogoFactory.MostrarDialogoConfirma("Concluído!", false);
                                                                          }
                                                                      }));
        }

        /// <summary>
        /// Resets the NF-e NSU for the current company, using the same Task.Run, continuation and
        /// ThreadPrincipal.Executar sequence as RevalidarChavePaf.
        /// </summary>
        private Task ZerarNsuNfe()
        {
            MostrarProgressBar = Visibility.Visible;
            return Task.Run(() => { _manutencaoService.ZerarNsuNfe(_configuracaoServidor.Empresa.Id); })
                       .ContinueWith(task => ThreadPrincipal.Executar(() =>
                                                                      {
                                                                          MostrarProgressBar = Visibility.Collapsed;
                                                                          if (task.IsFaulted)
                                                                          {
                                                                              task.Exception.ShowLastException();
                                                                          }
                                                                          else
                                                                          {
                                                                              DialogoFactory.MostrarDialogoConfirma("Concluído!", false);
                                                                          }
                                                                      }));
        }

        /// <summary>
        /// Clears the last NF-e query time for the current company. Completion handling is
        /// identical to ZerarNsuNfe.
        /// </summary>
        private Task LimparHoraUltimaConsultaNfe()
        {
            MostrarProgressBar = Visibility.Visible;
            return Task.Run(() => { _manutencaoService.LimparHoraUltimaConsultaNfe(_configuracaoServidor.Empresa.Id); })
                       .ContinueWith(task => ThreadPrincipal.Executar(() =>
                                                                      {
                                                                          MostrarProgressBar = Visibility.Collapsed;
                                                                          if (task.IsFaulted)
                                                                          {
                                                                              task.Exception.ShowLastException();
                                                                          }
                                                                          else
                                                                          {
                                                                              DialogoFactory.MostrarDialogoConfirma("Concluído!", false);
                                                                          }
                                                                      }));
        }

        /// <summary>
        /// CT-e counterpart of ZerarNsuNfe, scoped by the company id.
        /// </summary>
        private Task ZerarNsuCte()
        {
            MostrarProgressBar = Visibility.Visible;
            return Task.Run(() => { _manutencaoService.ZerarNsuCte(_configuracaoServidor.Empresa.Id); })
                       .ContinueWith(task => ThreadPrincipal.Executar(() =>
                                                                      {
                                                                          MostrarProgressBar = Visibility.Collapsed;
                                                                          if (task.IsFaulted)
                                                                          {
                                                                              task.Exception.ShowLastException();
                                                                          }
                                                                          else
                                                                          {
                                                                              DialogoFactory.MostrarDialogoConfirma("Concluído!", false);
                                                                          }
                                                                      }));
        }

        /// <summary>
        /// CT-e counterpart of LimparHoraUltimaConsultaNfe, scoped by the company id.
        /// </summary>
        private Task LimparHoraUltimaConsultaCte()
        {
            MostrarProgressBar = Visibility.Visible;
            return Task.Run(() => { _manutencaoService.LimparHoraUltimaConsultaCte(_configuracaoServidor.Empresa.Id); })
                       .ContinueWith(task => ThreadPrincipal.Executar(() =>
                                                                      {
                                                                          MostrarProgressBar = Visibility.Collapsed;
                                                                          if (task.IsFaulted)
                                                                          {
                                                                              task.Exception.ShowLastException();
                                                                          }
                                                                          else
                                                                          {
                                                                              DialogoFactory.MostrarDialogoConfirma("Concluído!", false);
                                                                          }
                                                                      }));
        }

        /// <summary>
        /// Resizes product and service images after the backup warning is confirmed. Declining
        /// returns before the progress bar appears.
        /// </summary>
        private void RedimensionarImagensProdutoServico()
        {
            if (DialogoFactory.MostrarDialogoSimNao("Atenção! É recomendado realizar um backup da base de dados antes de prosseguir, uma vez que este processo é irreversível. Deseja continuar?", false) != MessageBoxResult.Yes)
                return;

            MostrarProgressBar = Visibility.Visible;

            var backGround = new BackgroundWorker();

            backGround.DoWork += (sender, args) =>
            {
                _manutencaoService.RedimensionarImagensProdutoServico();
            };

            backGround.RunWorkerCompleted += (sender, args) =>
            {
                MostrarProgressBar = Visibility.Collapsed;
                if (args.Error != null)
                {
                    args.Error.ShowLastException();
                }
                else
                {
                    DormirSync(300, () => DialogoFactory.MostrarDialogoConfirma("Imagens redimensionadas!", false));
                }
            };

            backGround.RunWorkerAsync();
        }

        /// <summary>
        /// Resizes quick-menu images and then menu-group images after the same backup warning.
        /// </summary>
        private void RedimensionarImagensMenuRapido()
        {
            if (DialogoFactory.MostrarDialogoSimNao("Atenção! É recomendado realizar um backup da base de dados antes de prosseguir, uma vez que este processo é irreversível. Deseja continuar?", false) != MessageBoxResult.Yes)
                return;

            MostrarProgressBar = Visibility.Visible;

            var backGround = new BackgroundWorker();

            backGround.DoWork += (sender, args) =>
            {
                // The two calls run in sequence on the worker. If the first throws, the second
                // never runs and the error dialog is shown.
                _manutencaoService.RedimensionarImagensMenuRapido();
                _manutencaoService.RedimensionarImagensGrupoMenu();
            };

            backGround.RunWorkerCompleted += (sender, args) =>
            {
                MostrarProgressBar = Visibility.Collapsed;
                if (args.Error != null)
                {
                    args.Error.ShowLastException();
                }
                else
                {
                    DormirSync(300, () => DialogoFactory.MostrarDialogoConfirma("Imagens redimensionadas!", false));
                }
            };

            backGround.RunWorkerAsync();
        }

        /// <summary>
        /// Exports each named collection to the Desktop, in list order, through the import/export
        /// service. For example, the state-tax command writes OperacoesFiscais first and then
        /// TributacoesEstadual.
        /// </summary>
        private void ExportarColecao(IEnumerable<string> colecoes)
        {
            MostrarProgressBar = Visibility.Visible;

            var caminho = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

            var backGround = new BackgroundWorker();
            backGround.DoWork += (sender, args) =>
            {
                // An exception from one collection stops the loop. Collections exported before it
                // stay on disk, and only the error is reported.
                foreach (var item in colecoes)
                {
                    _importarExportarService.ExportarColecao(caminho, item);    
                }
                
            };

            backGround.RunWorkerCompleted += (sender, args) =>
            {
                MostrarProgressBar = Visibility.Collapsed;
                if (args.Error != null)
                {
                    args.Error.ShowLastException();
                }
                else
                {
                    DormirSync(300, () =>
                    {
                        // One question covers the whole list, showing the shared Desktop path.
                        if (DialogoFactory.MostrarDialogoSimNao(string.Format("Arquivo exportado com sucesso em  {0}. Abrir o diretório?", caminho), false) == MessageBoxResult.Yes)
                        {
                            System.Diagnostics.Process.Start("explorer.exe", caminho);
                        }
                    });
                }
            };

            backGround.RunWorkerAsync();
        }

        /// <summary>
        /// Deletes shift records older than DataTurno for the current company, optionally exporting
        /// Turnos and TurnosLancamentos to the Desktop first. The first question aborts everything
        /// on anything but Yes.
        /// </summary>
        private async Task ExcluirTurnos()
        {
            if (DialogoFactory.MostrarDialogoSimNao(string.Format("Excluir registros de turnos anteriores a {0}?", DataTurno.FormatarData(FormatoData.DataBanco)), false) != MessageBoxResult.Yes)
                return;

            // The bar becomes visible before the export question, so it stays shown while that
            // dialog is open and during the export.
            MostrarProgressBar = Visibility.Visible;

            // The optional export runs synchronously in this method, before the asynchronous
            // deletion starts, so both files are written before any record is removed.
            if (DialogoFactory.MostrarDialogoSimNao("Deseja exportar os dados de turnos antes de prosseguir?", false) == MessageBoxResult.Yes)
            {
                var caminho = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                _importarExportarService.ExportarColecao(caminho, "Turnos");
                _importarExportarService.ExportarColecao(caminho, "TurnosLancamentos");
            }

            // Awaits the continuation rather than the service task, so a fault is handled there
            // and the AsyncCommand finishes only after the message is shown. On success,
            // task.Result is the service's text, used as the dialog message.
            await _manutencaoService.ExcluirTurnosAsync(_configuracaoServidor.Empresa.Id.ToStringEmptyWhenNull(), DataTurno).ContinueWith((task) =>
            {
                if (task.IsFaulted)
                    task.Exception.ShowLastException();
                else
                {
                    DormirSync(300, () => DialogoFactory.MostrarDialogoConfirma(task.Result, false));
                }

                // Runs after either branch, so the bar is hidden after success and after failure.
                MostrarProgressBar = Visibility.Collapsed;
            });
        }

        /// <summary>
        /// Cut-off date for ExcluirTurnos, shown in its confirmation text with the
        /// FormatoData.DataBanco format.
        /// </summary>
        public DateTime DataTurno
        {
            get { return GetProperty(() => DataTurno); }
            set { SetProperty(() => DataTurno, value); }
        }

        /// <summary>
        /// Lets the user pick a JSON file and imports it into the named collection. The switch
        /// decides whether existing records are replaced after a confirmation (third argument true)
        /// or the file is imported directly (false).
        /// </summary>
        private void ImportarColecao(string nomeColecao)
        {
            MostrarProgressBar = Visibility.Visible;
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += (sender, args) =>
            {

                // The file dialog is created and shown inside DoWork, so it opens from the worker
                // thread.
                OpenFileDialog openFileDialog = new OpenFileDialog();

                openFileDialog.Filter = "Json|*.json";

                // Cancelling the dialog (ShowDialog returns false) or choosing a file whose full
                // path does not contain the collection name throws. That exception reaches
                // args.Error, so cancel and mismatch both appear as an error dialog. The check
                // uses Contains on the full path: for example, "...\\TurnosLancamentos.json" also
                // passes for the "Turnos" import.
                if (openFileDialog.ShowDialog() == false || !openFileDialog.FileName.Contains(nomeColecao))

                    throw new Exception("Selecione um arquivo compatível");

                // Each case below asks on the worker thread before replacing data. A No answer
                // sets args.Cancel, and the completion handler then shows nothing at all.
                switch (nomeColecao)
                {
                    case "TributacoesEstadual":
                        
                        // The folder of the selected file is where the companion
                        // OperacoesFiscais.json is expected.
                        var directory = new DirectoryInfo(Path.GetDirectoryName(openFileDialog.FileName));

                        // The search includes subfolders and only needs one match to continue. The
                        // import below reads OperacoesFiscais.json directly from the selected
                        // file's own folder.
                        var fileExists = Directory.GetFiles(directory.FullName, "OperacoesFiscais.json", SearchOption.AllDirectories).ToList();

                        if (fileExists.Count == 0)

                            throw new Exception("O arquivo 'OperacoesFiscais.json' não foi localizado, deve estar no mesmo diretório");

                        if (DialogoFactory.MostrarDialogoSimNao("O sistema irá eliminar os registros de operações fiscais e tributações estaduais existentes antes de importar. Deseja continuar?", false) == MessageBoxResult.Yes)
                        {
                            // Operations are imported before the selected state-tax file, and both
                            // imports receive true as the third argument.
                            _importarExportarService.ImportarColecao(Path.Combine(directory.FullName, "OperacoesFiscais.json"), "OperacoesFiscais", true);

                            _importarExportarService.ImportarColecao(openFileDialog.FileName, nomeColecao, true);
                            
                        }
                        else
                            args.Cancel = true;

                        break;

                    // PlanosConta, CentrosCusto, FatoresConversao and FormasPagamento share one
                    // shape: confirm, then import with the third argument true.
                    case "PlanosConta":

                        if (DialogoFactory.MostrarDialogoSimNao("O sistema irá eliminar os registros de planos de conta existentes antes de importar. Deseja continuar?", false) == MessageBoxResult.Yes)

                            _importarExportarService.ImportarColecao(openFileDialog.FileName, nomeColecao, true);

                        else

                            args.Cancel = true;

                        break;

                    case "CentrosCusto":

                        if (DialogoFactory.MostrarDialogoSimNao("O sistema irá eliminar os registros de centros de custo existentes antes de importar. Deseja continuar?", false) == MessageBoxResult.Yes)

                            _importarExportarService.ImportarColecao(openFileDialog.FileName, nomeColecao, true);

                        else

                            args.Cancel = true;

                        break;

                    case "FatoresConversao":

                        if (DialogoFactory.MostrarDialogoSimNao("O sistema irá eliminar os registros de fatores de conversão existentes antes de importar. Deseja continuar?", false) == MessageBoxResult.Yes)

                            _importarExportarService.ImportarColecao(openFileDialog.FileName, nomeColecao, true);

                        else

                            args.Cancel = true;

                        break;

                    case "FormasPagamento":

                        if (DialogoFactory.MostrarDialogoSimNao("O sistema irá eliminar os registros de formas de pagamento existentes antes de importar. Deseja continuar?", false) == MessageBoxResult.Yes)

                            _importarExportarService.ImportarColecao(openFileDialog.FileName, nomeColecao, true);

                        else

                            args.Cancel = true;

                        break;

                    default:

                        // Covers every other name the constructor passes:
                        // RelacoesDadosFornecedorEntrada, Perfis, Turnos, TurnosLancamentos,
                        // TributacoesIbsCbs, EmailsModelo and MensagensWhatsappModelo. They import
                        // with false and without any question.
                        _importarExportarService.ImportarColecao(openFileDialog.FileName, nomeColecao, false);

                        break;

                }

            };
            worker.RunWorkerCompleted += (sender, args) =>
            {
                MostrarProgressBar = Visibility.Collapsed;
                // The error check comes first. A cancelled run (args.Cancelled) shows no message,
                // and only a completed, uncancelled run reports success.
                if (args.Error != null)
                    args.Error.ShowLastException();
                else if (!args.Cancelled)
                {
                    DormirSync(300, () =>
                    {
                        DialogoFactory.MostrarDialogoConfirma("Arquivo importado com sucesso", false);
                    });
                }
            };
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Recalculates account balances for the current company on a worker, with no confirmation,
        /// and shows a fixed message on success.
        /// </summary>
        private void RecalcularSaldoContas()
        {
            MostrarProgressBar = Visibility.Visible;

            var backGround = new BackgroundWorker();

            backGround.DoWork += (sender, args) =>
            {
                _manutencaoService.RecalcularSaldoContas(_configuracaoServidor.Empresa.Id.ToStringEmptyWhenNull());
            };

            backGround.RunWorkerCompleted += (sender, args) =>
            {
                MostrarProgressBar = Visibility.Collapsed;
                if (args.Error != null)
                {
                    args.Error.ShowLastException();
                }
                else
                {
                    DormirSync(300, () => DialogoFactory.MostrarDialogoConfirma("Saldos recalculados!", false));
                }
            };

            backGround.RunWorkerAsync();
        }

        /// <summary>
        /// Exports the database schemas through the backup service on a pool thread. On success it
        /// reports the bin folder under ConstantesDeNomes.DiretorioMongoDB as the output location.
        /// </summary>
        private async Task ExportarSchemas()
        {
            MostrarProgressBar = Visibility.Visible;

            await Task.Factory.StartNew(() =>
            {
                // On success, the bar is collapsed inside the task body, right after the export. A
                // throw skips that line, so the faulted branch of the continuation collapses it
                // instead.
                _backupService.ExportarSchemas();
                MostrarProgressBar = Visibility.Collapsed;

            }).ContinueWith(task =>
            {
                // The continuation runs for both outcomes, and awaiting it keeps the AsyncCommand
                // busy until the dialog has been shown.
                if (task.IsFaulted)
                {
                    MostrarProgressBar = Visibility.Collapsed;
                    task.Exception.ShowLastException();
                }
                else
                    DialogoFactory.MostrarDialogoConfirma(string.Format("Arquivo de schemas gerado com sucesso em {0}!", Path.Combine(ConstantesDeNomes.DiretorioMongoDB, "bin")), false);
            });
        }

        /// <summary>
        /// Mirror of ExcluirTurnos for closed tables and customer accounts older than
        /// DataMesasContasCliente. It optionally exports ItensMesaConta to the Desktop before the
        /// deletion.
        /// </summary>
        private async Task ExcluirMesasContasCliente()
        {
            if (DialogoFactory.MostrarDialogoSimNao(string.Format("Excluir registros de mesas/contas cliente fechadas anteriores a {0}?", DataMesasContasCliente.FormatarData(FormatoData.DataBanco)), false) != MessageBoxResult.Yes)
                return;

            MostrarProgressBar = Visibility.Visible;

            if (DialogoFactory.MostrarDialogoSimNao("Deseja exportar os dados de mesas/contas cliente antes de prosseguir?", false) == MessageBoxResult.Yes)
            {
                var caminho = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                _importarExportarService.ExportarColecao(caminho, "ItensMesaConta");
            }

            // The awaited continuation reports the service's text or its error, then hides the
            // progress bar in both cases.
            await _manutencaoService.ExcluirMesasContasClienteAsync(_configuracaoServidor.Empresa.Id.ToStringEmptyWhenNull(), DataMesasContasCliente).ContinueWith((task) =>
            {
                if (task.IsFaulted)
                    task.Exception.ShowLastException();
                else
                {
                    DormirSync(300, () => DialogoFactory.MostrarDialogoConfirma(task.Result, false));
                }

                MostrarProgressBar = Visibility.Collapsed;
            });
        }

        /// <summary>
        /// Cut-off date for ExcluirMesasContasCliente, initialised three months back by the
        /// constructor.
        /// </summary>
        public DateTime DataMesasContasCliente
        {
            get { return GetProperty(() => DataMesasContasCliente); }
            set { SetProperty(() => DataMesasContasCliente, value); }
        }

        /// <summary>
        /// Bound by the view to show or hide the progress indicator. Every operation sets it
        /// Visible at the start and Collapsed once it ends.
        /// </summary>
        public Visibility MostrarProgressBar
        {
            get { return GetProperty(() => MostrarProgressBar); }
            set { SetProperty(() => MostrarProgressBar, value); }
        }

        /// <summary>
        /// The command properties are assigned once in the constructor. The setters are public, but
        /// nothing in this class changes them afterwards.
        /// </summary>
        public ICommand AjustarEstoqueCommand { get; set; }

        public ICommand AjustarTodosEstoquesCommand { get; set; }

        public ICommand ReplicarProdutosServicosCommand { get; set; }

        public ICommand AjustarQuantidadeReservadaCommand { get; set; }

        public ICommand RecriarIdentificadoresCommand { get; set; }

        public ICommand RecalcularCustoMedioCommand { get; set; }

        public ICommand RecalcularDatasUltimaMovimentacaoCommand { get; set; }

        public ICommand DesativarProdutosCommand { get; set; }

        public ICommand ExportarArquivoProdutosCommand { get; set; }

        public ICommand ImportarArquivoProdutosEstoqueCommand { get; set; }

        public ICommand CriarAlteracoesPrecoCommand { get; set; }

        public ICommand ImportarArquivoProdutosPrecosCommand { get; set; }

        public ICommand ExportarArquivoDivergenciaEstoqueFisicoCommand { get; set; }

        public ICommand ExcluirEstoqueFisicoDivergenteCommand { get; set; }

        public ICommand RevalidarChavePafCommand { get; set; }

        public ICommand ExcluirRegistrosPafCommand { get; set; }

        public ICommand ExportarColecaoRelacoesDadosFornecedorEntradaCommand { get; set; }

        public ICommand ImportarColecaoRelacoesDadosFornecedorEntradaCommand { get; set; }

        public ICommand ZerarNsuNfeCommand { get; set; }

        public ICommand LimparHoraUltimaConsultaNfeCommand { get; set; }

        public ICommand RedimensionarImagensProdutoServicoCommand { get; set; }

        public ICommand RedimensionarImagensMenuRapidoCommand { get; set; }

        public ICommand ExportarColecaoPerfisCommand { get; set; }

        public ICommand ImportarColecaoPerfisCommand { get; set; }

        public ICommand ExcluirTurnosCommand { get; set; }

        public ICommand ExcluirMesasContasClienteCommand { get; set; }

        public ICommand ImportarColecaoTurnosCommand { get; set; }

        public ICommand ImportarColecaoTurnosLancamentosCommand { get; set; }

        public ICommand ExportarColecaoTributacaoEstadualCommand { get; set; }

        public ICommand ImportarColecaoTributacaoEstadualCommand { get; set; }

        public ICommand ExportarColecaoModelosEmailCommand { get; set; }

        public ICommand ImportarColecaoModelosEmailCommand { get; set; }

        public ICommand ExportarColecaoModelosWhatsAppCommand { get; set; }

        public ICommand ImportarColecaoModelosWhatsAppCommand { get; set; }

        public ICommand ExportarColecaoPlanoContaCommand { get; set; }

        public ICommand ImportarColecaoPlanoContaCommand { get; set; }

        public ICommand ExportarColecaoCentroCustoCommand { get; set; }

        public ICommand ImportarColecaoCentroCustoCommand { get; set; }

        public ICommand ExportarColecaoFatoresConversaoCommand { get; set; }

        public ICommand ImportarColecaoFatoresConversaoCommand { get; set; }

        public ICommand ExportarColecaoFormasPagamentoCommand { get; set; }

        public ICommand ImportarColecaoFormasPagamentoCommand { get; set; }

        public ICommand RecalcularSaldoContasCommand { get; set; }

        public ICommand ExportarSchemasCommand { get; set; }

        public ICommand ZerarNsuCteCommand { get; set; }

        public ICommand LimparHoraUltimaConsultaCteCommand { get; set; }

        public ICommand ExportarColecaoTributacaoIbsCbsCommand { get; set; }

        public ICommand ImportarColecaoTributacaoIbsCbsCommand { get; set; }

        /// <summary>
        /// Overrides the base validity check and always reports valid, whatever the bound dates,
        /// flag or reference hold.
        /// </summary>
        public override bool Valido
        {
            get { return true; }
        }
    }
}
