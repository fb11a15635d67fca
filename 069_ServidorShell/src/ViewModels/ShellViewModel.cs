/*
 * Backs the shell window with close and minimize commands and a color property, and also runs
 * those same actions when a menu event arrives through the event publisher. Minimizing hides the
 * main window as well as minimizing it. Closing asks for a yes/no confirmation first.
 */
using System;
using System.Windows;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Servidor.Shell.ViewModels
{
    public class ShellViewModel : BindableBase
    {
        public ShellViewModel(IEventPublisher eventPublisher)
        {
            FecharSistemaCommand = new DelegateCommand(FecharSistema);
            MinimizarSistemaCommand = new DelegateCommand(MinimizarSistema);
            Cor = new Cor("#222222");

	        eventPublisher.GetEvent<MenuEvent>().Subscribe(ControleDeMenu);
        }

		private void ControleDeMenu(MenuEvent @event)
		{
			// Only these three action strings are handled; any other value is ignored.
			switch (@event.Acao)
			{
				case "minimizar":
					MinimizarSistema();
					break;
				case "fechar":
					FecharSistema();
					break;
				case "restaurar":
					// MinimizarSistema hides the window, so it is shown again before its state is
					// set back to Normal.
					Application.Current.MainWindow.Show();
					Application.Current.MainWindow.WindowState = WindowState.Normal;
					break;
			}
		}

        private void FecharSistema()
        {
            var app = Application.Current;

            var resultado = DialogoFactory.MostrarDialogoSimNao("Fechando o servidor todos os sistemas conectados perderão a conexão com o banco de dados. Continuar?");

            // Any answer other than Yes leaves the application running.
            if (resultado == MessageBoxResult.Yes)
                app.Shutdown();
        }

        private void MinimizarSistema()
        {
            Application.Current.MainWindow.Hide();
			Application.Current.MainWindow.WindowState = WindowState.Minimized;
        }
        
        public DelegateCommand FecharSistemaCommand { get; set; }
        public DelegateCommand MinimizarSistemaCommand { get; set; }

        public ICor Cor
        {
            get { return GetProperty(() => Cor); }
            set { SetProperty(() => Cor, value); }
        }
    }
}
