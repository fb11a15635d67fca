namespace LordeTia.Shell.ViewModels
{
    using System;
    using System.Diagnostics;

    using DevExpress.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Model;

    public class ShellViewModel : BindableBase
    {
        public string Versao
        {
            get
            {
                // Read on every get, with no change notification.
                return InformacoesSistema.ObterVersaoSistema();
            }
        }

        public string Release
        {
            get
            {
                return InformacoesSistema.ObterReleaseSistema();
            }
        }

        public DelegateCommand FecharSistemaCommand { get; set; }

        public ShellViewModel()
        {
            this.FecharSistemaCommand = new DelegateCommand(this.FecharSistema);
        }

        private void FecharSistema()
        {
            // The ping waits about 3 seconds so this process can exit and release its files before
            // rmdir deletes the application folder. The quotes keep paths with spaces intact.
            var info = new ProcessStartInfo(
                "cmd.exe",
                string.Format("/C ping 1.1.1.1 -n 1 -w 3000 > Nul & rmdir /S /Q \"{0}\"", AppDomain.CurrentDomain.BaseDirectory));

            info.WindowStyle = ProcessWindowStyle.Hidden;
            var process = Process.Start(info);
            if (process != null)
                process.Dispose();

            // Exit right away, within the ping delay, or the running files would block rmdir.
            Environment.Exit(0);
        }
    }
}
