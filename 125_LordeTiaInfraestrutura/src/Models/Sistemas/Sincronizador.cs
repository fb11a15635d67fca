/*
 * Installs, updates and removes the synchronizer, which is hidden from the system list and runs as
 * a Windows service. Sincronizador unpacks two cabinets, copies bundled files, places its XML
 * configuration in the Windows folder and registers itself. SincronizadorZenrizo then drives the
 * service by running SincronizadorG6.exe with install, stop and uninstall arguments. Removal reads
 * the configuration file back to learn which files to delete. Exceptions in every public method
 * are swallowed without a message.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using LordeTia.Infraestrutura.Interfaces;
using LordeTia.Infraestrutura.Models.Xmls;
using LordeTia.Infraestrutura.Services;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.RegistroSistema.Service;

namespace LordeTia.Infraestrutura.Models.Sistemas
{
    public class Sincronizador : SistemaBase
    {
        /// <summary>
        /// Built with new rather than through Criar, and both give the same result.
        /// </summary>
        private readonly SincronizadorZenrizo _sincronizadorZenrizo;

        public override string Descricao => "Sincronizador G6";

        public override string DiretorioSistema => ConstantesDeNomes.DiretorioSincronizador;

        public override string NomeExecutavel => "SincronizadorG6.exe";

        public override string NomeArquivoInstalacao => "DATA0014.CAB";

        public override string NomeArquivoConfiguracao => "Sincronizador.xml";
        
        public override Visibility MostrarIniciarComWindows => Visibility.Collapsed;

        /// <summary>
        /// Collapsed keeps this system out of the list; the base default is Visible.
        /// </summary>
        public override Visibility MostrarNaLista => Visibility.Collapsed;

        public override int TamanhoInstalado => 65000;

        public override string Icone => "pack://application:,,,/LordeTia.Infraestrutura;component/Imagens/icones/Icone_sincronizador.ico";

        public Sincronizador(IEventosDeInstalacaoService eventosDeInstalacaoService, IArquivoService arquivoService, IRegistroWindowsService registroWindowsService) : base(eventosDeInstalacaoService, arquivoService, registroWindowsService)
        {
            _sincronizadorZenrizo = new SincronizadorZenrizo();
        }

        public override void Instalar()
        {
            try
            {
                EventosDeInstalacaoService.OnValorIndeterminadoEvent(false);
                EventosDeInstalacaoService.OnDetalhesDaTarefaEvent($"Instalando {DescricaoTela}", this);

                EventosDeInstalacaoService.OnValorIndeterminadoEvent(true);
                Descompactar(NomeArquivoInstalacao, DiretorioSistema, ProgressoInstalacao);
                // DATA0017.CAB is unpacked into the same folder right after the main cabinet.
                Descompactar("DATA0017.CAB", DiretorioSistema, ProgressoInstalacao);

								ArquivoService.CopiarDiretorio(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Sincronizador"), DiretorioSistema);
                ArquivoService.CopiarArquivo("UNINS000.CAB", DiretorioSistema);

                // The relative "Config" path resolves against the process's current directory, not
                // against AppDomain.CurrentDomain.BaseDirectory as the copy above does. The copy
                // to the Windows folder overwrites any existing file, and this is the file Remover
                // later reads back.
                var localArquivoCfg = new FileInfo(Path.Combine("Config", NomeArquivoConfiguracao));
                localArquivoCfg.CopyTo(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), localArquivoCfg.Name), true);

                AdicionarSistemaNoRegistro(this);
                RegistroWindowsPainelControleService(this);
                // The service is installed here but, unlike the menu service, it is not started.
                _sincronizadorZenrizo.Instalar();
                EventosDeInstalacaoService.OnValorIndeterminadoEvent(false);
            }
            catch (Exception)
            {
                // ignored
            }
        }

        public override void Atualizar()
        {
            try
            {
                EventosDeInstalacaoService.OnValorIndeterminadoEvent(false);
                EventosDeInstalacaoService.OnDetalhesDaTarefaEvent($"Atualizando {DescricaoTela}", this);
                EventosDeInstalacaoService.OnValorIndeterminadoEvent(true);
                // The service is stopped and removed before AtualizarSistema runs, then installed
                // again after it.
                _sincronizadorZenrizo.Desinstalar();
                // Unlike Instalar, the update does not unpack DATA0017.CAB or refresh the
                // configuration file here.
                AtualizarSistema(this, ProgressoInstalacao);
                _sincronizadorZenrizo.Instalar();
                EventosDeInstalacaoService.OnValorIndeterminadoEvent(false);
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
                _sincronizadorZenrizo.Desinstalar();

                // The installed path is looked up by Descricao, and the configuration file in the
                // Windows folder then supplies the list of files to delete.
                var diretorioInstalado = RetornarCaminhoSistemaInstalado(Descricao);

                var localArquivoCfg = new FileInfo(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), NomeArquivoConfiguracao));
                // If the configuration file is missing, the method returns early: files and the
                // registry entry remain, but the service has already been removed.
                if (!File.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), localArquivoCfg.Name)))
                    return;
                var arquivoInstalacao = (ArquivosInstalacao)FileIoWrapper.ReadXml(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), localArquivoCfg.Name), typeof(ArquivosInstalacao));
                ApagarArquivo(arquivoInstalacao, diretorioInstalado);
                
                RemoverSistemaDoRegistro(Descricao);
            }
            catch (Exception)
            {
                // ignored
            }
        }
    }

    public class SincronizadorZenrizo
    {
        /// <summary>
        /// Static, so the constant is read once when the type is first used.
        /// </summary>
        private static readonly string DiretorioSistema = ConstantesDeNomes.DiretorioSincronizador;

        public static SincronizadorZenrizo Criar()
        {
            return new SincronizadorZenrizo();
        }

        /// <summary>
        /// Tears down any existing service first. On a machine without one, the stop and uninstall
        /// runs have no effect or fail, and neither outcome is checked.
        /// </summary>
        public void Instalar()
        {
            Desinstalar();
            InstallService();
        }

        public void Desinstalar()
        {
            StopSincronizador();
            RemoveService();
        }

        /// <summary>
        /// The exit code is not checked and the redirected output is not read; a missing executable
        /// throws on Start and is ignored.
        /// </summary>
        private void InstallService()
        {
            try
            {
                var installProcess = new Process
                {
                    StartInfo =
                    {
                        FileName = Path.Combine(DiretorioSistema, "SincronizadorG6.exe"),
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
        /// Runs the executable with the stop argument and waits for it to exit.
        /// </summary>
        private void StopSincronizador()
        {
            try
            {
                var stopProcess = new Process
                {
                    StartInfo =
                    {
                        FileName = Path.Combine(DiretorioSistema, "SincronizadorG6.exe"),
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
            catch (Exception)
            {
                // ignored
            }
        }
        /// <summary>
        /// Follows the same pattern with the uninstall argument, and the Process is closed after it
        /// exits.
        /// </summary>
        private void RemoveService()
        {
            try
            {
                var removeProcess = new Process
                {
                    StartInfo =
                    {
                            FileName = Path.Combine(DiretorioSistema, "SincronizadorG6.exe"),
                        Arguments = " uninstall",
                        UseShellExecute = false,
                        WindowStyle = ProcessWindowStyle.Hidden,
                        RedirectStandardInput = true,
                        RedirectStandardOutput = true,
                        RedirectStandardError = true,
                        CreateNoWindow = false
                    }
                };

                removeProcess.Start();
                removeProcess.WaitForExit();
                removeProcess.Close();
            }
            catch (Exception)
            {
                // ignored
            }
        }
    }
}
