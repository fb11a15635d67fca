/*
 * Installs, updates and removes the online menu system, which has no desktop executable and runs
 * as a Windows service. ServidorCardapio does the file and registry work through the SistemaBase
 * helpers. ServidorCardapioZenrizo drives the service by running CardapioServiceG6.exe with
 * install, stop and uninstall arguments and starting it through ServiceController. Each service
 * install first tears down any existing service, so it can run on a fresh machine or one where the
 * service is already installed. Errors in the public methods of ServidorCardapio are caught and
 * shown only as a task-detail message.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.ServiceProcess;
using System.Threading;
using System.Windows;
using LordeTia.Infraestrutura.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.RegistroSistema.Service;

namespace LordeTia.Infraestrutura.Models.Sistemas
{
    /// <summary>
    /// Installs the online menu package: unpacks its cab, copies the bundled web content, registers
    /// it, then hands the Windows service to ServidorCardapioZenrizo.
    /// </summary>
    public class ServidorCardapio : SistemaBase
    {
        /// <summary>
        /// Created once per instance through the factory. It reads its folder from the same
        /// constant as DiretorioSistema, so both classes work on one folder.
        /// </summary>
        private readonly ServidorCardapioZenrizo _servidorCardapioZenrizo;

        public ServidorCardapio(IEventosDeInstalacaoService eventosDeInstalacaoService, IArquivoService arquivoService, IRegistroWindowsService registroWindowsService) : base(eventosDeInstalacaoService, arquivoService, registroWindowsService)
        {
            _servidorCardapioZenrizo = ServidorCardapioZenrizo.Criar();
        }

        public override string NomeArquivoConfiguracao => "Cardapio.xml";

        public override string DiretorioSistema => ConstantesDeNomes.DiretorioCardapio;

        public override string Descricao => "Cardápio online G6";

        /// <summary>
        /// The name is empty because there is no executable to launch or end, and Instalar does not
        /// call VerificarSistemaEmUsoETerminar.
        /// </summary>
        public override string NomeExecutavel => string.Empty;

        public override Visibility MostrarDadosEcf => Visibility.Hidden;

        public override Visibility MostrarIniciarComWindows => Visibility.Collapsed;

        public override string NomeArquivoInstalacao => "DATA0018.CAB";

        public override string Icone => "pack://application:,,,/LordeTia.Infraestrutura;component/Imagens/icones/icone_cardapio_online.ico";

        public override int TamanhoInstalado => 15000;

        public override void Instalar()
        {
            try
            {
                // The flag is cleared and the detail shown, then the flag is set again so the
                // unpack below runs with an indeterminate indicator.
                EventosDeInstalacaoService.OnValorIndeterminadoEvent(false);
                EventosDeInstalacaoService.OnDetalhesDaTarefaEvent($"Instalando {DescricaoTela}", this);

                EventosDeInstalacaoService.OnValorIndeterminadoEvent(true);
                // DATA0018.CAB is unpacked first, then the bundled CardapioOnline folder and
                // UNINS000.CAB are copied into the same folder.
                Descompactar(NomeArquivoInstalacao, DiretorioSistema, ProgressoInstalacao);

                ArquivoService.CopiarDiretorio(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CardapioOnline"), DiretorioSistema);
                ArquivoService.CopiarArquivo("UNINS000.CAB", DiretorioSistema);

                // Registry entries are written before the service is installed. If an earlier step
                // throws, neither the registry nor the service is touched and the indeterminate
                // flag stays set.
                AdicionarSistemaNoRegistro(this);
                RegistroWindowsPainelControleService(this);
                _servidorCardapioZenrizo.Instalar();
                EventosDeInstalacaoService.OnValorIndeterminadoEvent(false);
            }
            catch (Exception ex)
            {
                // Only the exception message is reported, and the indeterminate flag is not reset
                // here.
                EventosDeInstalacaoService.OnDetalhesDaTarefaEvent($"Erro: {ex.Message}", this);
            }
        }

        public override void Atualizar()
        {
            try
            {
                EventosDeInstalacaoService.OnValorIndeterminadoEvent(false);
                EventosDeInstalacaoService.OnDetalhesDaTarefaEvent($"Atualizando {DescricaoTela}", this);

                EventosDeInstalacaoService.OnValorIndeterminadoEvent(true);
                // The service is stopped and removed before the Content and Views folders below
                // are deleted.
                _servidorCardapioZenrizo.Desinstalar();

							// The installed path is looked up by Descricao rather than taken from
							// DiretorioSistema.
							var diretorioInstalado = RetornarCaminhoSistemaInstalado(Descricao);

                // Only Content and Views are deleted; other files in the installed folder are left
                // in place.
                RemoverDiretorio(Path.Combine(diretorioInstalado, "Content"));
                RemoverDiretorio(Path.Combine(diretorioInstalado, "Views"));

							Thread.Sleep(1000);

							// Instalar catches its own exceptions, so the update continues to the
							// steps below even if the reinstall fails. Instalar also already
							// registers the system and installs the service. The calls below
							// repeat both, and the service install again starts with a stop and an
							// uninstall.
							Instalar();

                AdicionarSistemaNoRegistro(this);
                _servidorCardapioZenrizo.Instalar();
                EventosDeInstalacaoService.OnValorIndeterminadoEvent(false);
            }
            catch (Exception ex)
            {
                EventosDeInstalacaoService.OnDetalhesDaTarefaEvent($"Erro: {ex.Message}", this);
            }
        }

        /// <summary>
        /// Deletes a folder with all its contents. Any failure, such as a missing folder or a
        /// locked file, is ignored so the update goes on.
        /// </summary>
        private void RemoverDiretorio(string diretorioInstalado)
        {
            try
            {
                Directory.Delete(diretorioInstalado, true);
            }
            catch (Exception)
            {
                // ignored
            }
        }

        public override void Remover()
        {
            try
            {
                _servidorCardapioZenrizo.Desinstalar();

                var diretorioInstalado = RetornarCaminhoSistemaInstalado(Descricao);

                // localArquivoCfg.Name is just NomeArquivoConfiguracao, so the existence check and
                // the read use the same Windows-folder path, for example C:\Windows\Cardapio.xml.
                var localArquivoCfg = new FileInfo(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), NomeArquivoConfiguracao));
                // If that file is missing, the method returns before deleting files or removing
                // the registry entry, although the service has already been removed.
                if (!File.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), localArquivoCfg.Name)))
                    return;
                // The XML is read as an ArquivosInstalacao object and passed, together with the
                // installed folder, to ApagarArquivo.
                var arquivoInstalacao = (Models.Xmls.ArquivosInstalacao)Services.FileIoWrapper.ReadXml(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), localArquivoCfg.Name), typeof(Models.Xmls.ArquivosInstalacao));
                ApagarArquivo(arquivoInstalacao, diretorioInstalado);

                RemoverSistemaDoRegistro(Descricao);
            }
            catch (Exception ex)
            {
                EventosDeInstalacaoService.OnDetalhesDaTarefaEvent($"Erro: {ex.Message}", this);
            }
        }
    }

    public class ServidorCardapioZenrizo
    {
        /// <summary>
        /// Uses the same constant as ServidorCardapio.DiretorioSistema, and every service command
        /// runs the executable from this folder.
        /// </summary>
        public string DiretorioSistema => ConstantesDeNomes.DiretorioCardapio;

        public static ServidorCardapioZenrizo Criar()
        {
            return new ServidorCardapioZenrizo();
        }

        /// <summary>
        /// Tearing down first lets the method be repeated. On a machine without the service, any
        /// failure of the stop and uninstall runs is ignored and the install proceeds.
        /// </summary>
        public void Instalar()
        {
            Desinstalar();
            InstallService();
            IniciarService();
        }

        private void IniciarService()
        {
            // "." is the local machine. Reading Status throws InvalidOperationException when the
            // service does not exist; that exception is not caught here and reaches the caller's
            // catch.
            using (var controller = new ServiceController())
            {
                controller.MachineName = ".";
                controller.ServiceName = "CardapioOnlineZenriZo";

                if (controller.Status == ServiceControllerStatus.Running) return;
                // Start returns without waiting for the service to reach Running.
                controller.Start();
            }
        }

        public void Desinstalar()
        {
            StopService();
            RemoveService();
        }

        /// <summary>
        /// The exit code is never checked, and an exception such as a missing executable is
        /// ignored. A failed install therefore surfaces only when IniciarService cannot find the
        /// service.
        /// </summary>
        private void InstallService()
        {
            try
            {
                var installProcess = new Process
                {
                    StartInfo =
                    {
                        FileName = Path.Combine(DiretorioSistema, "CardapioServiceG6.exe"),
                        Arguments = " install",
                        UseShellExecute = false,
                        WindowStyle = ProcessWindowStyle.Hidden,
                        RedirectStandardInput = true,
                        RedirectStandardOutput = true,
                        RedirectStandardError = true,
                        CreateNoWindow = false
                    }
                };

                installProcess.Start();
                installProcess.WaitForExit();
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Runs the executable with the stop argument and waits for it to exit, ignoring any
        /// failure.
        /// </summary>
        private void StopService()
        {
            try
            {
                var stopProcess = new Process
                {
                    StartInfo =
                    {
                        FileName = Path.Combine(DiretorioSistema, "CardapioServiceG6.exe"),
                        Arguments = " stop",
                        UseShellExecute = false,
                        WindowStyle = ProcessWindowStyle.Hidden,
                        RedirectStandardInput = true,
                        RedirectStandardOutput = true,
                        RedirectStandardError = true,
                        CreateNoWindow = false
                    }
                };

                stopProcess.Start();
                stopProcess.WaitForExit();
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Follows the same pattern as StopService with the uninstall argument, and the Process is
        /// closed after it exits.
        /// </summary>
        private void RemoveService()
        {
            try
            {
                var installProcess = new Process
                {
                    StartInfo =
                    {
                        FileName = Path.Combine(DiretorioSistema, "CardapioServiceG6.exe"),
                        Arguments = " uninstall",
                        UseShellExecute = false,
                        WindowStyle = ProcessWindowStyle.Hidden,
                        RedirectStandardInput = true,
                        RedirectStandardOutput = true,
                        RedirectStandardError = true,
                        CreateNoWindow = false
                    }
                };

                installProcess.Start();
                installProcess.WaitForExit();
                installProcess.Close();
            }
            catch
            {
                // ignored
            }
        }
    }
}
