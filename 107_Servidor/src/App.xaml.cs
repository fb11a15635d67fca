/*
 * WPF startup for the server. OnStartup waits up to about six seconds for another process with the
 * same name to exit. If one is still running, it shows a message and shuts down; otherwise it runs
 * the bootstrapper. ApplicationStart makes sure the server configuration file exists, asking for
 * an IP through a dialog when it is missing.
 */
using System.Windows;
using DevExpress.Xpf.Core;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Servidor {
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : System.Windows.Application {

        protected override void OnStartup(StartupEventArgs e) {
            int vezesTentadas = 0;
            // The count includes this process, so more than one means another instance is running;
            // it checks up to three times, 2 s apart.
            while (System.Diagnostics.Process.GetProcessesByName(System.Diagnostics.Process.GetCurrentProcess().ProcessName).Length > 1) {
                System.Threading.Thread.Sleep(2000);
                vezesTentadas++;
                if (vezesTentadas >= 3) {
                    break;
                }
            }

            // Rechecked after the loop because leaving through the break does not show whether the
            // other instance ended.
            if (System.Diagnostics.Process.GetProcessesByName(System.Diagnostics.Process.GetCurrentProcess().ProcessName).Length > 1) {
                MessageBox.Show("O servidor já está em execução neste computador.");
                Current.Shutdown();
                return;
            }

            base.OnStartup(e);
            new Boot.Bootstrapper().Run();
        }



        private void ApplicationStart(object sender, StartupEventArgs e) {
            // With the default OnLastWindowClose, closing the dialog as the only window would end
            // the application, so shutdown is made explicit until the check finishes.
            Current.ShutdownMode = ShutdownMode.OnExplicitShutdown;
            VerificarArquivoConfiguracao();
            Current.ShutdownMode = ShutdownMode.OnLastWindowClose;
        }

        private void VerificarArquivoConfiguracao() {
            var configFile = new XmlConfiguracaoServerFile();

            if (configFile.Existe) {
                return;
            }

            // The theme is registered only while the dialog is shown and removed right after.
            Theme t = new Theme("ZenriZo", "DevExpress.Xpf.Themes.ZenriZo.v15.2", "Standard Themes", null, null) { AssemblyName = "DevExpress.Xpf.Themes.ZenriZo.v15.2" };
            Theme.RegisterTheme(t);

            var ip = DialogoFactory.MostrarDialogoConfiguracaoIp();

            Theme.RemoveTheme("ZenriZo");

            // An empty or whitespace answer counts as a cancel and ends the application.
            if (string.IsNullOrWhiteSpace(ip)) {
                Current.Shutdown();
                return;
            }

            var configuracao = configFile.Read<MelriRa.Infrastructure.Crosscutting.NetFramework.File.ConfiguracaoServer>();
            // Saves the configuration with the entered IP applied through ComIp.
            configFile.Save(configuracao.ComIp(ip));
        }
    }
}
