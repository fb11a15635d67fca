/*
 * Configures a DevExpress scheduler subclass when it loads. Every calendar view gets the same
 * resources-per-page value and a style looked up by key. The timeline view also gets a day count
 * and fixed appointment display settings, and its time scales get header formats by type. All
 * counts are read from DadosSistema at load time, so it must hold its values before the control
 * loads.
 */
using System.Windows;
using DevExpress.Services;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Scheduler;
using DevExpress.Xpf.Scheduler.Services;
using DevExpress.Xpf.Scheduler.UI;
using DevExpress.XtraScheduler.UI;
using Otus.Infraestrutura.Models;
using Otus.Modulo.Hospedagens.Models;
using Otus.Modulo.Hospedagens.ViewModels.ReservasHospedagens;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Hospedagens.Styles.SchedulerControls
{
    public class SchedulerControlCustom : SchedulerControl
    {
        /// <summary>
        /// Hooks Loaded so the setup below runs each time WPF raises Loaded, when the control's
        /// resource lookup chain is in place.
        /// </summary>
        public SchedulerControlCustom()
        {
            Loaded += OnLoaded;
        }

        /// <summary>
        /// Método para determinar o estilo padrão.
        /// </summary>
        protected override void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            var schedulerControlCustom = sender as SchedulerControlCustom;

            // Each view pages the same number of resources, so switching views keeps the page
            // size.
            schedulerControlCustom.DayView.ResourcesPerPage = DadosSistema.QuantidadeQuartosExibirMapaQuartos;
            // FindResource throws if the key is not found in the reachable resource dictionaries,
            // so each of these style keys must be defined.
            schedulerControlCustom.DayView.Style = (Style)FindResource("AppointmentTemplateDayView");
            schedulerControlCustom.MonthView.ResourcesPerPage = DadosSistema.QuantidadeQuartosExibirMapaQuartos;
            schedulerControlCustom.MonthView.Style = (Style)FindResource("AppointmentTemplateMonthView");
            schedulerControlCustom.WorkWeekView.ResourcesPerPage = DadosSistema.QuantidadeQuartosExibirMapaQuartos;
            schedulerControlCustom.WorkWeekView.Style = (Style)FindResource("AppointmentTemplateWorkWeekView");
            schedulerControlCustom.WeekView.ResourcesPerPage = DadosSistema.QuantidadeQuartosExibirMapaQuartos;
            schedulerControlCustom.WeekView.Style = (Style)FindResource("AppointmentTemplateWeekView");
            schedulerControlCustom.FullWeekView.ResourcesPerPage = DadosSistema.QuantidadeQuartosExibirMapaQuartos;
            schedulerControlCustom.FullWeekView.Style = (Style)FindResource("AppointmentTemplateFullWeekView");
            // In the timeline, the configured day count becomes the number of intervals shown at
            // once.
            schedulerControlCustom.TimelineView.IntervalCount = DadosSistema.QuantidadeDiasExibirMapaQuartos;
            schedulerControlCustom.TimelineView.Style = (Style)FindResource("AppointmentTemplateTimelineView");
            schedulerControlCustom.TimelineView.ResourcesPerPage = DadosSistema.QuantidadeQuartosExibirMapaQuartos;
            // With these settings, timeline appointments are drawn at their exact times instead of
            // snapped to cells. They have a fixed height and show no more-buttons, selection bar,
            // time labels or recurrence marks.
            schedulerControlCustom.TimelineView.ShowMoreButtons = false;
            schedulerControlCustom.TimelineView.SelectionBar.Visible = false;
            schedulerControlCustom.TimelineView.AppointmentDisplayOptions.AppointmentAutoHeight = false;
            schedulerControlCustom.TimelineView.AppointmentDisplayOptions.EndTimeVisibility = DevExpress.XtraScheduler.AppointmentTimeVisibility.Never;
            schedulerControlCustom.TimelineView.AppointmentDisplayOptions.ShowRecurrence = false;
            schedulerControlCustom.TimelineView.AppointmentDisplayOptions.SnapToCellsMode = DevExpress.XtraScheduler.AppointmentSnapToCellsMode.Never;
            schedulerControlCustom.TimelineView.AppointmentDisplayOptions.StartTimeVisibility = DevExpress.XtraScheduler.AppointmentTimeVisibility.Never;

            // Scales are matched by runtime type. The first cast that succeeds sets the format,
            // and continue skips the remaining checks. A scale of any unlisted type keeps its own
            // format.
            foreach (DevExpress.XtraScheduler.TimeScale scale in schedulerControlCustom.TimelineView.Scales)
            {
                var timeScaleDay = scale as DevExpress.XtraScheduler.TimeScaleDay;
                if (timeScaleDay != null)
                {
                    // Two-digit day of month, e.g. the 5th shows as 05.
                    timeScaleDay.DisplayFormat = "dd";
                    continue;
                }
                var timeScaleWeek = scale as DevExpress.XtraScheduler.TimeScaleWeek;
                if (timeScaleWeek != null)
                {
                    timeScaleWeek.DisplayFormat = "";
                    continue;
                }
                var timeScaleMonth = scale as DevExpress.XtraScheduler.TimeScaleMonth;
                if (timeScaleMonth != null)
                {
                    timeScaleMonth.DisplayFormat = "MMM yyyy";
                    continue;
                }
                var timeScaleQuarter = scale as DevExpress.XtraScheduler.TimeScaleQuarter;
                if (timeScaleQuarter != null)
                {
                    timeScaleQuarter.DisplayFormat = "";
                    continue;
                }
                var timeScaleYear = scale as DevExpress.XtraScheduler.TimeScaleYear;
                if (timeScaleYear != null)
                {
                    timeScaleYear.DisplayFormat = "yyyy";
                    continue;
                }
                var timeScaleHour = scale as DevExpress.XtraScheduler.TimeScaleHour;
                if (timeScaleHour != null)
                {
                    // HH is the two-digit 24-hour clock, so 3 PM shows as 15. Below, mm gives
                    // two-digit minutes such as 00, 15, 30 or 45.
                    timeScaleHour.DisplayFormat = "HH";
                    continue;
                }
                var timeScale15Minutes = scale as DevExpress.XtraScheduler.TimeScale15Minutes;
                if (timeScale15Minutes != null)
                {
                    timeScale15Minutes.DisplayFormat = "mm";
                    continue;
                }
            }
        }
    }
}
