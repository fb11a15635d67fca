/*
 * Installs and removes the Delivery add-on by running external setup programs instead of unpacking
 * cabinet files like the other systems. Instalar raises progress events and asks the base class to
 * handle any running PlugInBraiDRepeater process. It then runs the bundled setup silently into
 * DiretorioSistema and blocks until the setup exits. Remover finds the uninstaller inside
 * DiretorioSistema and runs it the same way, and Atualizar does nothing.
 */
using System;
using System.Diagnostics;
using System.IO;
using LordeTia.Infraestrutura.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.RegistroSistema.Service;

namespace LordeTia.Infraestrutura.Models.Sistemas
{
    public class Delivery : SistemaBase
    {
        public override string DiretorioSistema => Path.Combine(ConstantesDeNomes.DiretorioPadrao, "BraiD");

        public override string NomeArquivoConfiguracao => "Delivery.xml";

        public override string Descricao => "Delivery G6";

        public override string NomeExecutavel => "PlugInBraiDRepeater.exe";

        public override string Icone => "pack://application:,,,/LordeTia.Infraestrutura;component/Imagens/icones/icone_delivery.ico";

        public Delivery(IEventosDeInstalacaoService eventosDeInstalacaoService, IArquivoService arquivoService,
            IRegistroWindowsService registroWindowsService) : base(eventosDeInstalacaoService, arquivoService, registroWindowsService)
        {
        }

        public override void Instalar()
        {
            // The indeterminate flag stays on for the whole run because the external setup reports
            // no progress. InstalarDelivery swallows its own exceptions, so the reset at the end
            // still runs unless the earlier calls throw.
            EventosDeInstalacaoService.OnValorIndeterminadoEvent(true);
            EventosDeInstalacaoService.OnDetalhesDaTarefaEvent($"Instalando {DescricaoTela}", this);

            VerificarSistemaEmUsoETerminar("PlugInBraiDRepeater");
            InstalarDelivery();

            EventosDeInstalacaoService.OnValorIndeterminadoEvent(false);
        }

        private void InstalarDelivery()
        {
            try
            {
                var arquivoDelivery =
                    new FileInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PlugInBraiD",
                        @"PlugInRepeater-1-XP-Vista-Win7.exe"));

                // If the bundled setup is missing, the install ends without any message, and
                // Instalar still clears the indeterminate flag.
                if (!File.Exists(arquivoDelivery.FullName))
                    return;

                var os = Environment.OSVersion;

                // The target folder is quoted so a path with spaces stays one argument, and a
                // silent-mode switch follows it.
                var parameters = $"/DIR=\"{DiretorioSistema}\" /VERYSILENT";
                // On Windows NT 5.1 or 5.2 the verb is empty, so the setup starts without
                // elevation. Any other version, for example 6.1 (Major 6), uses "runas", which
                // asks for administrator rights.
                var pInfo = new ProcessStartInfo
                {
                    UseShellExecute = true,
                    FileName = arquivoDelivery.FullName,
                    WorkingDirectory = arquivoDelivery.Directory.FullName,
                    Arguments = parameters,
                    Verb = (os.Platform == PlatformID.Win32NT && os.Version.Major == 5 && os.Version.Minor >= 1) ? "" : "runas",
                    WindowStyle = ProcessWindowStyle.Hidden
                };

                // Process.Start can return null when no new process is started, and in that case
                // the wait is skipped. Otherwise the install blocks until the setup exits.
                var proc = Process.Start(pInfo);
                proc?.WaitForExit();
            }
            catch (Exception)
            {
                // Any failure, including a declined elevation prompt, is dropped without a
                // message.
                GC.Collect();
            }
        }

        public override void Atualizar()
        {
            
        }

        public override void Remover()
        {
            try
            {
                FileInfo arquivoDesinstalador = null;
                // Directory.GetFiles throws when DiretorioSistema does not exist, and the catch
                // below turns that into a task-detail message.
                foreach (string file in Directory.GetFiles(Path.Combine(DiretorioSistema)))
                {
                    var arquivo = new FileInfo(file);
                    // StartsWith also matches longer names that begin with "unins000.exe", and the
                    // first match in enumeration order wins.
                    if (arquivo.Name.StartsWith("unins000.exe"))
                    {
                        arquivoDesinstalador = arquivo;
                        break;
                    }
                }

                // If no uninstaller is found, the method returns without a message.
                if (arquivoDesinstalador?.Directory == null)
                    return;

                var os = Environment.OSVersion;
                var parameters = $"/DIR=\"{DiretorioSistema}\" /VERYSILENT";
                // The elevation rule is the same as for the install, but the uninstaller window is
                // shown normally instead of hidden.
                var pInfo = new ProcessStartInfo
                {
                    UseShellExecute = true,
                    FileName = arquivoDesinstalador.FullName,
                    WorkingDirectory = arquivoDesinstalador.Directory.FullName,
                    Arguments = parameters,
                    Verb = (os.Platform == PlatformID.Win32NT && os.Version.Major == 5 && os.Version.Minor >= 1) ? "" : "runas",
                    WindowStyle = ProcessWindowStyle.Normal
                };

                var proc = Process.Start(pInfo);
                proc?.WaitForExit();
            }
            catch (Exception ex)
            {
                EventosDeInstalacaoService.OnDetalhesDaTarefaEvent($"Falha ao desinstalar delivery:\r\n {ex}", this);
                GC.Collect();
            }
        }
    }
}
