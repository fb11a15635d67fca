/*
 * Code-behind for the appointment list. It replaces the scheduler's built-in labels and statuses
 * with the application's Rotulo and Situacao items, turns off snapping to cells in the day view,
 * and cancels every delete raised by the storage.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Scheduler;
using DevExpress.XtraScheduler;
using MelriRa.Infrastructure.Crosscutting.Model.Agendamentos;

namespace Otus.Modulo.Agendamentos.Views
{
    public partial class AgendamentoListaView : UserControl
    {
        public AgendamentoListaView()
        {
            InitializeComponent();

            //Remove os itens padrão de rótulo
            var labels = scheduler.Storage.AppointmentStorage.Labels;
            // Clearing first leaves only the application's labels, each created with its own code,
            // text and colour.
            labels.Clear();

            //Rótulos
            foreach (var rotulo in Rotulo.Itens)
            {
                var label = labels.CreateNewLabel(rotulo.Codigo, rotulo.Descricao, string.Empty, rotulo.Cor);
                labels.Add(label);
            }

            //Status
            var statuses = scheduler.Storage.AppointmentStorage.Statuses;
            // As with the labels, the default statuses are removed so only the Situacao items
            // remain.
            statuses.Clear();

            foreach (var situacao in Situacao.Itens)
            {
                statuses.Add(statuses.CreateNewStatus(situacao.Codigo, situacao.Descricao, string.Empty, situacao.Cor));
            }

            //Snapping desligado
            scheduler.DayView.AppointmentDisplayOptions.SnapToCellsMode = AppointmentSnapToCellsMode.Never;
        }

        private void SchedulerStorage_OnAppointmentDeleting(object sender, PersistentObjectCancelEventArgs e)
        {
            // Cancelling here means the scheduler control can never delete an appointment from its
            // storage itself.
            e.Cancel = true;
        }

    }
}
