/*
 * Loads a production schedule into a scheduler timeline. Each schedule (`ImpressoProgramacaoDto`)
 * becomes a resource row, and each of its production orders becomes an appointment coloured by one
 * of six labels. The parameterless constructor sets up the labels, the field mapping and the
 * commands. The service constructor adds `PreencherWorkDaysCommand`, which loads the schedules and
 * the working days together when it runs. Editing either goes to the schedule form with a freshly
 * fetched DTO, or to the order list filtered by the order Id.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Mvvm;
using DevExpress.Xpf.Scheduler;
using DevExpress.Xpf.Scheduler.Drawing;
using DevExpress.XtraScheduler;
using MelriRa.Application.Main.Dto.Industrias.JornadasTrabalho;
using MelriRa.Application.Main.Dto.Industrias.Programacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using MelriRa.Infrastructure.Crosscutting.Visitor;
using Otus.Infraestrutura.Models;
using Prism.Regions;

namespace Otus.Modulo.ProgramacoesIndustria.ViewModels
{
	public partial class ProgramacaoIndustriaTimeLineViewModel : NavigationBase
	{
		private readonly IWService _service;

		public ProgramacaoIndustriaTimeLineViewModel()
			: base("")
		{
			// `Editar` is the execute action and `PodeEditar` is the can-execute check for this
			// command.
			EditarCommand = new AsyncCommand<object>(Editar, PodeEditar);

			// The same six label instances go into both `CoresLabel` and `Labels`. This lets the
			// Id picked from `CoresLabel` for an order match a brush the scheduler knows.
			var appointmentsLabels = new List<AppointmentLabel>
			{
				new AppointmentLabel {Brush = new BrushConverter().ConvertFromString("#D8BFD8") as Brush, Id = 1},
				new AppointmentLabel {Brush = new BrushConverter().ConvertFromString("#B0E0E6") as Brush, Id = 2},
				new AppointmentLabel {Brush = new BrushConverter().ConvertFromString("#FFDAB9") as Brush, Id = 3},
				new AppointmentLabel {Brush = new BrushConverter().ConvertFromString("#90EE90") as Brush, Id = 4},
				new AppointmentLabel {Brush = new BrushConverter().ConvertFromString("#FFB6C1") as Brush, Id = 5},
				new AppointmentLabel {Brush = new BrushConverter().ConvertFromString("#B0C4DE") as Brush, Id = 6},
			};
			CoresLabel = new Lista<AppointmentLabel> {RolagemRecursiva = true};
			CoresLabel.Adicionar(appointmentsLabels);

			Labels = new AppointmentLabelCollection();
			Labels.AddRange(appointmentsLabels);

			// Tells the scheduler which DTO properties to read. `Id` is the appointment key,
			// `DataHoraInicial`/`DataHoraFinal` are the start and end, `LabelId` is the colour,
			// `IdProgramacao` links an order to its schedule resource, and `ToolTip` is the
			// subject.
			AppointmentMapping = new AppointmentMapping
			{
				AllDay = "false",
				AppointmentId = "Id",
				Description = "Descricao",
				End = "DataHoraFinal",
				Label = "LabelId",
				Location = "",
				RecurrenceInfo = "",
				ReminderInfo = "",
				ResourceId = "IdProgramacao",
				Start = "DataHoraInicial",
				Status = "0",
				Subject = "ToolTip",
				Type = "0"
			};

			SelectedAppointments = new ObservableCollection<Appointment>();
		}

		/// <summary>
		/// Runs the parameterless constructor first, so labels, mapping and `EditarCommand` exist
		/// before the service-dependent command is added.
		/// </summary>
		public ProgramacaoIndustriaTimeLineViewModel(IWService service)
			: this()
		{
			_service = service;

			// The command can run only when the view passes a non-null element and a service was
			// injected.
			PreencherWorkDaysCommand = new AsyncCommand<object>(Preencher, obj => obj != null && HelperObject.IsNotNull(_service));
		}

		private async Task Preencher(object obj)
		{
			// `ObterProgramacoes` is async void and is not awaited here. Its service call
			// therefore runs at the same time as the working-days load, and its errors are handled
			// inside its own continuation.
			ObterProgramacoes();
			await PreencherDiasTrabalho(obj);
		}

		private async Task PreencherDiasTrabalho(object obj)
		{
			var frameworkElement = obj as FrameworkElement;
			// Searches the passed element's visual tree for the `SchedulerControl` whose working
			// days are rebuilt below.
			var visitor = new FrameworkElementVisitor<SchedulerControl>("SchedulerControl");
			Visitor.Visit(frameworkElement, visitor);
			var scheduler = visitor.Property;

			LoaderProcessoService.MostrarLoader("Processando...");
			await _service.Canal<IJornadaTrabalhoModuleService, Task<JornadaTrabalhoDto>>(x => x.ObterAsync()).ContinueWith(task =>
			{
				LoaderProcessoService.EsconderLoader();
				// On failure the exception is shown and the view closes, so the timeline is left
				// without working days.
				if (task.IsFaulted)
				{
					HelperException.ShowLastException(task.Exception, "", false, false);
					FecharView();
				}
				else
				{
					// The continuation may run off the UI thread, so changes to the scheduler are
					// marshalled to the main thread.
					ThreadPrincipal.Executar(() =>
					{
						// `BeginUpdate`/`EndUpdate` wrap the clear-and-refill so the scheduler
						// applies the new set once instead of on every `Add`.
						scheduler.WorkDays.BeginUpdate();
						scheduler.WorkDays.Clear();

						foreach (var diaTrabalho in task.Result.DiasTrabalho)
						{
							// A day with zero working hours is not treated as a working day. For
							// example, Sunday with `TimeSpan.Zero` is skipped, while Saturday with
							// 4 hours is added.
							if (diaTrabalho.HorasDeTrabalho == TimeSpan.Zero) continue;
							switch (diaTrabalho.DiaSemana)
							{
								case DayOfWeek.Monday:
									scheduler.WorkDays.Add(WeekDays.Monday);
									break;
								case DayOfWeek.Tuesday:
									scheduler.WorkDays.Add(WeekDays.Tuesday);
									break;
								case DayOfWeek.Wednesday:
									scheduler.WorkDays.Add(WeekDays.Wednesday);
									break;
								case DayOfWeek.Thursday:
									scheduler.WorkDays.Add(WeekDays.Thursday);
									break;
								case DayOfWeek.Friday:
									scheduler.WorkDays.Add(WeekDays.Friday);
									break;
								case DayOfWeek.Saturday:
									scheduler.WorkDays.Add(WeekDays.Saturday);
									break;
								case DayOfWeek.Sunday:
									scheduler.WorkDays.Add(WeekDays.Sunday);
									break;
							}
						}

						scheduler.WorkDays.EndUpdate();
					});
				}
			});
		}

		private async void ObterProgramacoes()
		{
			LoaderProcessoService.MostrarLoader("Processando...");
			await _service.Canal<IProgramacaoIndustriaModuleService, Task<IEnumerable<ImpressoProgramacaoDto>>>(
				service => service.ObterProgramacaoTimelineAsync()).ContinueWith(task =>
				{
					LoaderProcessoService.EsconderLoader();
					if (task.IsFaulted)
					{
						HelperException.ShowLastException(task.Exception, "", false, false);
						ThreadPrincipal.Executar(FecharView);
					}
					else
						ThreadPrincipal.Executar(() => PreencherTimeline(task.Result.OrderBy(x => x.DataHoraInicial)));
				});
		}

		private void PreencherTimeline(IEnumerable<ImpressoProgramacaoDto> programacoes)
		{
			// Label assignment restarts from the first label on every fill.
			CoresLabel.PosicionarNoPrimeiro();
			// Each order across all schedules gets the current label's Id, then the cursor
			// advances. For example, the first order gets Id 1 and the second gets Id 2.
			// `SelectMany` is lazy, so this assignment happens only when `ToListEmptyWhenNull`
			// materialises the list.
			var ordens = programacoes.SelectMany(x => x.Ordens.Select(ordem =>
			{
				ordem.LabelId = (int)CoresLabel.ItemSelecionado.Id;
				CoresLabel.PosicionarNoProximo();
				return ordem;
			})).ToListEmptyWhenNull();
			Resources = new ObservableCollection<ImpressoProgramacaoDto>(programacoes);
			Appointments = new ObservableCollection<ImpressoProgramacaoOrdemProducaoDto>(ordens);
		}

		private async Task EditarProgramacao(ImpressoProgramacaoDto programacao)
		{
			// Only the Id is sent. The service returns the full `ProgramacaoIndustriaDto` that the
			// form's view model is built from.
			var programacaoIndustria = await _service.Canal<IProgramacaoIndustriaModuleService, Task<ProgramacaoIndustriaDto>>(service =>
				service.AtualizarDtoAsync(new ProgramacaoIndustriaDto {Id = programacao.Id}));

			// The new view model is passed under its type name as the navigation key. The
			// completion callback does nothing.
			Navegar("ProgramacaoIndustriaFichaAtualizarView", navigationResult =>
				{
				},
			new NavigationParameters
			{
				{typeof(ProgramacaoIndustriaViewModel).Name, new ProgramacaoIndustriaViewModel(programacaoIndustria)},
			});
		}

		private void EditarOrdemProducao(ImpressoProgramacaoOrdemProducaoDto ordemProducao)
		{
			// Opens the order list with this order's Id as search information, and with selection
			// disabled.
			Navegar("OrdemProducaoListaView", navigationResult =>
				{
				},
				new NavigationParameters
				{
					{"InformacaoPesquisa", ordemProducao.Id},
					{"PodeSelecionar", false}
				});
		}

		public ObservableCollection<Appointment> SelectedAppointments
		{
			get { return GetProperty(() => SelectedAppointments); }
			set
			{
				SetProperty(() => SelectedAppointments, value);
			}
		}

		/// <summary>
		/// `new` hides the base class member of the same name, so bindings to this view model get
		/// the typed schedule collection.
		/// </summary>
		public new ObservableCollection<ImpressoProgramacaoDto> Resources
		{
			get { return GetProperty(() => Resources); }
			set { SetProperty(() => Resources, value); }
		}

		public new ObservableCollection<ImpressoProgramacaoOrdemProducaoDto> Appointments
		{
			get { return GetProperty(() => Appointments); }
			set { SetProperty(() => Appointments, value); }
		}

		public AppointmentLabelCollection Labels
		{
			get { return GetProperty(() => Labels); }
			set { SetProperty(() => Labels, value); }
		}

		public AppointmentMapping AppointmentMapping
		{
			get { return GetProperty(() => AppointmentMapping); }
			set { SetProperty(() => AppointmentMapping, value); }
		}

		public Lista<AppointmentLabel> CoresLabel { get; set; }

		public ICommand EditarCommand { get; set; }

		public ICommand PreencherWorkDaysCommand { get; set; }

		public override void Dispose()
		{
			// The label list is disposed before the base class tears down the rest of the view
			// model.
			CoresLabel.Dispose();
			base.Dispose();
		}
	}
}
