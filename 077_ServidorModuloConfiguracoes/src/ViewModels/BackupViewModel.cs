/*
 * Edits the backup section of a server configuration DTO. ProjectedAsViewModel copies the DTO's
 * directories, schedules, retention days and flags into bindable lists and properties; the
 * commands change them; AtualizarDto writes them back before calling the base class. At most one
 * schedule carries the DFe-files flag: loading clears it on later entries, and
 * PodeIncluirArquivosDfeNoHorario stops new entries from taking it. Restaurar runs the restore on
 * a background worker behind a progress bar, then notifies clients and shuts the application down.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Servidor.Infra.Interfaces;
using Servidor.Infra.Model.TiposConfiguracao;
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Servidor.Modulo.Configuracoes.ViewModels
{
    public class BackupViewModel : ServicoViewModelBase<ConfiguracaoServidorDto>
    {
        #region Atributos

        /// <summary>
        /// _backupService performs the restore and _eventPublisher announces it, both only from
        /// within Restaurar.
        /// </summary>
        private readonly IBackupService _backupService;
        private readonly IEventPublisher _eventPublisher;

        #endregion

        #region Construtor

        /// <summary>
        /// The commands built with a predicate are enabled only while that check passes. The
        /// progress bar stays hidden until a restore starts.
        /// </summary>
        public BackupViewModel(ConfiguracaoServidorDto dto, IBackupService backupService, IEventPublisher eventPublisher) : base(dto)
        {
            _backupService = backupService;
            _eventPublisher = eventPublisher;
            AdicionarDiretorioCommand = new DelegateCommand(AdicionarDiretorio);
            RemoverDiretorioCommand = new DelegateCommand<object>(RemoverDiretorio, PodeRemoverDiretorio);
            RestaurarCommand = new DelegateCommand(Restaurar);
            AdicionarCommand = new DelegateCommand(Adicionar, PodeAdicionar);
            RemoverCommand = new DelegateCommand<object>(Remover, PodeRemover);
            MostrarProgressBar = Visibility.Collapsed;
        }

        #endregion

        #region Propriedades

        public Lista<string> Diretorios
        {
            get { return GetProperty(() => Diretorios); }
            set { SetProperty(() => Diretorios, value); }
        }

        public DateTime Horario
        {
            get { return GetProperty(() => Horario); }
            set { SetProperty(() => Horario, value); }
        }

        public Lista<HorarioBackupViewModel> Horarios
        {
            get { return GetProperty(() => Horarios); }
            set { SetProperty(() => Horarios, value); }
        }

        public Lista<Dia> Dias
        {
            get { return GetProperty(() => Dias); }
            set { SetProperty(() => Dias, value); }
        }

        public int DiasManterBackup
        {
            get { return GetProperty(() => DiasManterBackup); }
            set { SetProperty(() => DiasManterBackup, value); }
        }

        public bool GerarBackupIniciarServidor
        {
            get { return GetProperty(() => GerarBackupIniciarServidor); }
            set { SetProperty(() => GerarBackupIniciarServidor, value); }
        }
        public bool FocoNoHorario
        {
            get { return GetProperty(() => FocoNoHorario); }
            set { SetProperty(() => FocoNoHorario, value); }
        }

        public Visibility MostrarProgressBar
        {
            get { return GetProperty(() => MostrarProgressBar); }
            set { SetProperty(() => MostrarProgressBar, value); }
        }

        public BoleanoViewModel BackupArquivosDfe
        {
            get { return GetProperty(() => BackupArquivosDfe); }
            set { SetProperty(() => BackupArquivosDfe, value); }
        }

        /// <summary>
        /// Computed rather than stored, so Adicionar and Remover raise its change notification by
        /// hand. It is also true before Horarios has been built.
        /// </summary>
        public bool PodeIncluirArquivosDfeNoHorario
        {
            get { return HelperObject.IsNull(Horarios) || !Horarios.Existe(x => x.BackupArquivosDfe); }
        }

        public bool BackupArquivosDfeHorario
        {
            get { return GetProperty(() => BackupArquivosDfeHorario); }
            set { SetProperty(() => BackupArquivosDfeHorario, value); }
        }

        #endregion

        #region Métodos Sobrepostos

        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();

            // The DTO's directories are copied into a new list positioned on its first item, which
            // SelecionarArquivo later uses as its starting folder.
            Diretorios = new Lista<string>();
            Diretorios.Adicionar(Dto.Backup.Diretorios);
            Diretorios.PosicionarNoPrimeiro();

            // Keeps the DFe flag only on the first schedule that has it: flags true, false, true
            // become true, false, false. The loop changes the DTO's own schedule objects, because
            // ToList copies only references.
            var horarios = Dto.Backup.Horarios.ToList();
            var backupDfeJaReconstituido = false;
            foreach (var h in horarios)
            {
                if (h.BackupArquivosDfe && backupDfeJaReconstituido)
                {
                    h.BackupArquivosDfe = false;
                }
                backupDfeJaReconstituido = backupDfeJaReconstituido || h.BackupArquivosDfe;
            }

            Horarios = new Lista<HorarioBackupViewModel>();
            Horarios.Adicionar(horarios.Select(x => new HorarioBackupViewModel(x)));
            Horarios.PosicionarNoPrimeiro();

            // Only the time of day is used from this value; the date part is ignored by
            // PodeAdicionar and Adicionar.
            Horario = new DateTime(2018, 1, 1, 12, 0, 0);

            // Code -1 is listed first, and PodeAdicionar treats it as clashing with every day at
            // the same time. The seven DayOfWeek values follow as codes 0 (Sunday) to 6.
            Dias = new Lista<Dia>();
            Dias.Adicionar(new Dia(-1));
            foreach (var dia in Enum.GetValues(typeof(DayOfWeek)))
            {
                Dias.Adicionar(new Dia((int)dia));
            }

            Dias.PosicionarNoPrimeiro();

            // A stored retention of 0 is shown as 15; any other value is kept as it is.
            DiasManterBackup = Dto.Backup.DiasManterBackup == 0 ? 15 : Dto.Backup.DiasManterBackup;
            GerarBackupIniciarServidor = Dto.Backup.GerarBackupIniciarServidor;
            BackupArquivosDfe = new BoleanoViewModel(Dto.Backup.BackupArquivosDfe, "");
        }

        /// <summary>
        /// Acts only when the argument is a ConfiguracaoServidorDto; otherwise it returns without
        /// calling the base.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var configuracaoServidor = dto as ConfiguracaoServidorDto;
            if (configuracaoServidor == null)
            {
                return;
            }

            configuracaoServidor.Backup.Diretorios = Diretorios.Itens;
            // Each schedule view model returns its underlying HorarioBackupDto, so edits made
            // through the rows are what get saved.
            configuracaoServidor.Backup.Horarios = Horarios.Itens.Select(x => x.HorarioBackupDto).ToListEmptyWhenNull();

            configuracaoServidor.Backup.DiasManterBackup = DiasManterBackup;
            configuracaoServidor.Backup.GerarBackupIniciarServidor = GerarBackupIniciarServidor;
            configuracaoServidor.Backup.BackupArquivosDfe = BackupArquivosDfe.Dto;

            base.AtualizarDto(ref configuracaoServidor);
        }

        #endregion

        #region Métodos Públicos

        public ICommand AdicionarDiretorioCommand { get; set; }

        public ICommand RemoverDiretorioCommand { get; set; }

        public ICommand RestaurarCommand { get; set; }

        public ICommand AdicionarCommand { get; set; }

        public ICommand RemoverCommand { get; set; }

        /// <summary>
        /// The three lists are disposed before the base; only Diretorios is also set to null.
        /// </summary>
        public override void Dispose()
        {
            Diretorios.Dispose();
            Diretorios = null;
            Horarios.Dispose();
            Dias.Dispose();
            base.Dispose();
        }

        #endregion

        #region Métodos Privados

        private void AdicionarDiretorio()
        {
            // The dialog opens on a Backup folder under the application base directory. A
            // cancelled dialog keeps that initial path, so the default folder is then what is
            // checked and added. The comparison ignores case, so C:\Dados and c:\dados count as
            // one entry.
            var caminhoPadraoPasta = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Backup");
            var caminhoDiretorio = SelecionarDiretorio("Diretório do backup", caminhoPadraoPasta);
            if (Diretorios.Existe(x => x.ToLower().Equals(caminhoDiretorio.ToLower())))
            {
                DialogoFactory.MostrarDialogoConfirma("Diretório já consta na lista!", false, HorizontalAlignment.Center);
                return;
            }
            Diretorios.Adicionar(caminhoDiretorio);
        }

        /// <summary>
        /// Returns the path the dialog holds after it closes, without checking whether the user
        /// confirmed.
        /// </summary>
        private static string SelecionarDiretorio(string descricao, string selectedPath)
        {
            var pasta = new System.Windows.Forms.FolderBrowserDialog()
            {
                Description = descricao,
                SelectedPath = selectedPath
            };

            pasta.ShowDialog();
            
            return pasta.SelectedPath;
        }

        private void RemoverDiretorio(object diretorio)
        {
            Diretorios.Remover(diretorio as string);
        }

        /// <summary>
        /// Requires a string argument and at least two directories, so this command can never empty
        /// the list.
        /// </summary>
        private bool PodeRemoverDiretorio(object diretorio)
        {
            return HelperObject.IsNotNull(diretorio) && diretorio is string && HelperObject.IsNotNull(Diretorios) && Diretorios.Numero > 1;
        }

        private void Restaurar()
        {
            // An empty or blank name, as when the file dialog is cancelled, stops here before the
            // progress bar appears or any event is published.
            var caminhoArquivo = SelecionarArquivo();
            if (string.IsNullOrWhiteSpace(caminhoArquivo))
            {
                return;
            }

            MostrarProgressBar = Visibility.Visible;

            var worker = new BackgroundWorker();
            // Runs off the UI thread. The before-restore event is published ahead of
            // RestaurarBackup, and an exception from either call ends up in args.Error.
            worker.DoWork += (sender, args) => 
            {
                _eventPublisher.Publish(new AntesRestaurarBaseDadosEvent());

                _backupService.RestaurarBackup(caminhoArquivo);
            };
            // BackgroundWorker raises this on the starting thread when it has a synchronization
            // context, such as the WPF UI thread. The progress bar is hidden in both outcomes, and
            // an error shows its message while the application keeps running.
            worker.RunWorkerCompleted += (sender, args) => 
            {
                MostrarProgressBar = Visibility.Collapsed;
                if (args.Error != null)
                {
                    DialogoFactory.MostrarDialogoConfirma(args.Error.Message.ToString(), false, HorizontalAlignment.Center);
                    return;
                }

                // On success, DormirSync receives 3000 and a callback. That callback shows the
                // notice, publishes SincronizarClientes(true) and only then shuts the application
                // down.
                DormirSync(3000, () =>
                {
                    DialogoFactory.MostrarDialogoConfirma("Backup restaurado! O servidor será fechado para aplicar as alterações.", false, HorizontalAlignment.Center);
                    _eventPublisher.Publish(new SincronizarClientes(true));
                    Application.Current.Shutdown();
                });
            };
            worker.RunWorkerAsync();
        }

        private string SelecionarArquivo()
        {
            // Starts in the currently selected backup directory and lists only .zip files.
            // FileName stays empty on cancel, which Restaurar checks.
            var fileDialog = new System.Windows.Forms.OpenFileDialog()
            {
                InitialDirectory = Diretorios.ItemSelecionado,
                Filter = "zip files (*.zip)|*.zip"
            };

            fileDialog.ShowDialog();

            var arquivoSelecionado = fileDialog.FileName;
            return arquivoSelecionado;
        }

        private bool PodeAdicionar()
        {
            // Enabled when the time is not midnight (the value Adicionar resets to), a day is
            // selected, and no schedule with the same hour and minute exists for that day or for
            // code -1. Example: with 08:30 stored on code -1, 08:30 is blocked for every day; with
            // 08:30 on day 1, 08:30 on day 2 is allowed.
            return Horario.TimeOfDay != DateTime.MinValue.TimeOfDay && Dias.PossuiItemSelecionado && !Horarios.Existe(x => (x.Dia.Codigo.Equals(Dias.ItemSelecionado.Codigo) || x.Dia.Codigo.Equals(-1)) && x.HorarioBackupDto.Hora.Equals(Horario.TimeOfDay.Hours) && x.HorarioBackupDto.Minuto.Equals(Horario.TimeOfDay.Minutes));
        }

        private void Adicionar()
        {
            // The new schedule gets the DFe flag only if the user ticked it and no existing
            // schedule already has it.
            Horarios.Adicionar(new HorarioBackupViewModel(new HorarioBackupDto
            {
                Hora = Horario.TimeOfDay.Hours,
                Minuto = Horario.TimeOfDay.Minutes,
                Dia = Dias.ItemSelecionado.Codigo,
                BackupArquivosDfe = BackupArquivosDfeHorario && PodeIncluirArquivosDfeNoHorario
            }));
            // Resetting to midnight disables AdicionarCommand until a new time is picked.
            // FocoNoHorario is toggled rather than set, so every add produces a change the view
            // can react to.
            Horario = DateTime.MinValue;
            BackupArquivosDfeHorario = false;
            RaisePropertyChanged(() => PodeIncluirArquivosDfeNoHorario);
            FocoNoHorario = !FocoNoHorario;
        }

        private bool PodeRemover(object obj)
        {
            return HelperObject.IsNotNull(obj) && obj is HorarioBackupViewModel;
        }

        private void Remover(object obj)
        {
            Horarios.Remover(obj as HorarioBackupViewModel);
            // Removing the flagged schedule frees the DFe flag for a new one, so the computed
            // property is raised again.
            RaisePropertyChanged(() => PodeIncluirArquivosDfeNoHorario);
        }

        #endregion
    }
}
