/*
 * Title-bar commands: minimize raises a bindable signal, and close ends the process.
 */
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Menus.ViewModels
{
    public class BarraTituloMinimizarFecharViewModel : NavigationBase
    {
        public BarraTituloMinimizarFecharViewModel() : base("")
        {
            MinimizarCommand = new DelegateCommand(Minimizar);
            FecharCommand = new AsyncCommand(Fechar);

        }
        /// <summary>
        /// Kills the current process from a task, so no code after this runs.
        /// </summary>
        private async Task Fechar()
        {
            await Task.Factory.StartNew(() =>
            {
                Process.GetCurrentProcess().Kill();
            });
        }

        private void Minimizar()
        {
                // Setting false first makes true a real change, so every call raises a
                // property-changed notification.
                SinalParaMinimizarSistema = false;
                SinalParaMinimizarSistema = true;
        }

        public ICommand FecharCommand { get; set; }
        public ICommand MinimizarCommand { get; set; }

        public bool SinalParaMinimizarSistema
        {
            get => GetProperty(() => SinalParaMinimizarSistema);
            set => SetProperty(() => SinalParaMinimizarSistema, value);
        }
    }
}
