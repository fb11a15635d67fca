/*
 * Code-behind for the programming timeline view. It loads its XAML and cancels every appointment
 * deletion raised by the scheduler storage.
 */
using System.Windows.Controls;
using DevExpress.XtraScheduler;
using MelriRa.Application.Main.Dto.Industrias.Programacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.Controls;
using Otus.Infraestrutura.Helpers;
using Otus.Modulo.ProgramacoesIndustria.ViewModels;

namespace Otus.Modulo.ProgramacoesIndustria.Views
{
    /// <summary>
    /// Interaction logic for ProgramacaoIndustriaTimeLineView.xaml
    /// </summary>
    public partial class ProgramacaoIndustriaTimeLineView : UserControl
    {
        public ProgramacaoIndustriaTimeLineView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Setting Cancel on these event args stops the storage from removing the appointment. Only
        /// deletion is blocked in this handler.
        /// </summary>
        private void SchedulerStorage_OnAppointmentDeleting(object sender, PersistentObjectCancelEventArgs e)
        {
            //FAZER O TIMELINE NÃO SER EDITAVEL
            e.Cancel = true;
        }
    }
}
