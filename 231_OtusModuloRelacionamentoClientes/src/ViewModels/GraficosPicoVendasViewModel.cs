/*
 * Builds the sales-peak charts for a customer-relationship screen, grouping sales by hour of day,
 * by weekday or by month. Each search command shows a loader and then calls the injected
 * _obterMovimentacoes delegate on a new background thread. It passes a date range and three flags,
 * with exactly one flag true to mark which chart is wanted. Results are fed back through the
 * public Setar methods, which rebuild a chart's bucket list through ThreadPrincipal.Executar and
 * turn its print button on when any sale came back. ProjectedAsViewModel must run before
 * searching, since it sets the default ranges and the count-or-value criterion lists the Setar
 * methods read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.RelacionamentoCliente;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.RelacionamentoClientes.ViewModels
{
    /// <summary>
    /// Holds three independent chart panels: hours, weekdays and months. Each has its own range
    /// inputs, criterion list, result list, search command, print command and print-visibility
    /// flag.
    /// </summary>
    public class GraficosPicoVendasViewModel : ViewModelDtoBase<IEnumerable<PessoaDto>>
    {
        /// <summary>
        /// Caller-supplied loader for the sales data. Its arguments are the start, the end, and
        /// three flags for hour, weekday and month. This class only invokes it and never reads a
        /// return value.
        /// </summary>
        private readonly Action<DateTime, DateTime, bool, bool, bool> _obterMovimentacoes;

        /// <summary>
        /// The base view model gets an empty PessoaDto sequence, because this screen works only
        /// through its own properties.
        /// </summary>
        public GraficosPicoVendasViewModel(Action<DateTime, DateTime, bool, bool, bool> obterMovimentacoes) : base(Enumerable.Empty<PessoaDto>())
        {
            _obterMovimentacoes = obterMovimentacoes;

            // The weekday and month result lists start empty. MovimentacoesHorario is first
            // assigned in SetarPicoHorarios.
            MovimentacoesDiasSemana = new Lista<DescricaoValor>();
            MovimentacoesMes = new Lista<DescricaoValor>();

            // The hour and weekday searches have CanExecute checks. The month search has none,
            // because it always covers a full calendar year taken from AnoBasePicoMeses.
            PesquisarPicoHorariosCommand = new DelegateCommand(PesquisarPicoHorarios, PodePesquisarPicoHorarios);
            PesquisarPicoDiasSemanaCommand = new DelegateCommand(PesquisarPicoDiasSemana, PodePesquisarPicoDiasSemana);
            PesquisarPicoMesesCommand = new DelegateCommand(PesquisarPicoMeses);

            // Print commands take the command parameter as an object and pass it unchanged to the
            // printing service.
            ImprimirGraficoPicoHorariosCommand = new DelegateCommand<object>(ImprimirGraficoPicoHorarios);
            ImprimirGraficoPicoDiasSemanaCommand = new DelegateCommand<object>(ImprimirGraficoPicoDiasSemana);
            ImprimirGraficoPicoMesesCommand = new DelegateCommand<object>(ImprimirGraficoPicoMeses);
        }

        /// <summary>
        /// Start of the hour-chart range. Only its date part is used when searching, so any time of
        /// day is dropped.
        /// </summary>
        public DateTime DataInicialPicoHorarios
        {
            get { return GetProperty(() => DataInicialPicoHorarios); }
            set { SetProperty(() => DataInicialPicoHorarios, value); }
        }

        /// <summary>
        /// End of the hour-chart range. It is passed to the loader exactly as stored, time
        /// included.
        /// </summary>
        public DateTime DataFinalPicoHorarios
        {
            get { return GetProperty(() => DataFinalPicoHorarios); }
            set { SetProperty(() => DataFinalPicoHorarios, value); }
        }

        public DateTime DataInicialPicoDiasSemana
        {
            get { return GetProperty(() => DataInicialPicoDiasSemana); }
            set { SetProperty(() => DataInicialPicoDiasSemana, value); }
        }

        public DateTime DataFinalPicoDiasSemana
        {
            get { return GetProperty(() => DataFinalPicoDiasSemana); }
            set { SetProperty(() => DataFinalPicoDiasSemana, value); }
        }

        /// <summary>
        /// Only the Year of this value matters. PesquisarPicoMeses expands it to a full calendar
        /// year.
        /// </summary>
        public DateTime AnoBasePicoMeses
        {
            get { return GetProperty(() => AnoBasePicoMeses); }
            set { SetProperty(() => AnoBasePicoMeses, value); }
        }

        /// <summary>
        /// Chart buckets for weekdays, always seven entries from Domingo through Sábado once
        /// SetarPicoDiasSemana has run.
        /// </summary>
        public Lista<DescricaoValor> MovimentacoesDiasSemana
        {
            get { return GetProperty(() => MovimentacoesDiasSemana); }
            set { SetProperty(() => MovimentacoesDiasSemana, value); }
        }

        public Lista<DescricaoValor> MovimentacoesMes
        {
            get { return GetProperty(() => MovimentacoesMes); }
            set { SetProperty(() => MovimentacoesMes, value); }
        }

        /// <summary>
        /// Chart buckets for hours: 24 entries from 01:00 through 23:00, then 00:00 last.
        /// </summary>
        public Lista<DescricaoValor> MovimentacoesHorario
        {
            get { return GetProperty(() => MovimentacoesHorario); }
            set { SetProperty(() => MovimentacoesHorario, value); }
        }

        /// <summary>
        /// Criterion for the hour chart. Codigo 1 means count sales, any other selected code means
        /// sum their Total.
        /// </summary>
        public Lista<CodigoDescricaoDto> CriterioPesquisaHorario
        {
            get { return GetProperty(() => CriterioPesquisaHorario); }
            set { SetProperty(() => CriterioPesquisaHorario, value); }
        }

        public Lista<CodigoDescricaoDto> CriterioPesquisaDiaSemana
        {
            get { return GetProperty(() => CriterioPesquisaDiaSemana); }
            set { SetProperty(() => CriterioPesquisaDiaSemana, value); }
        }

        public Lista<CodigoDescricaoDto> CriterioPesquisaMeses
        {
            get { return GetProperty(() => CriterioPesquisaMeses); }
            set { SetProperty(() => CriterioPesquisaMeses, value); }
        }

        /// <summary>
        /// The search is enabled only when the start date at midnight is not after the ToFinalDia
        /// form of the end date, and the form is not loading. For example, a start at 15:00 on some
        /// day is compared as 00:00 of that day, so a range that starts and ends on the same day
        /// passes.
        /// </summary>
        public bool PodePesquisarPicoHorarios()
        {
            return (DataInicialPicoHorarios.Date <= DataFinalPicoHorarios.ToFinalDia())
                   && !RelacionamentoClienteFormulario.Carregando;
        }


        /// <summary>
        /// Runs the hour search off the calling thread so the loader can show while data loads.
        /// </summary>
        private void PesquisarPicoHorarios()
        {
            // The loader is shown before the thread starts, so it is visible for the whole
            // background call.
            Otus.Infraestrutura.Models.LoaderProcessoService.MostrarLoader("Processando...");

            // The lambda reads the range properties when the thread runs, not when the command was
            // clicked.
            new Thread(() =>
            {
                try
                {
                    // Only the first flag is true, which marks this as the hour query. The start
                    // is cut to midnight while the end keeps its time.
                    _obterMovimentacoes(DataInicialPicoHorarios.Date, DataFinalPicoHorarios, true, false, false);
                }
                catch (Exception e)
                {
                    // Exceptions from the loader are caught on the worker thread and shown through
                    // ThreadPrincipal.Executar instead of being left unhandled on that thread.
                    ThreadPrincipal.Executar(() => HelperException.ShowLastException(e));
                }
                finally
                {
                    // The loader is hidden in finally, so it closes whether the load succeeded or
                    // threw.
                    ThreadPrincipal.Executar(Otus.Infraestrutura.Models.LoaderProcessoService.EsconderLoader);
                }
            }).Start();
        }

        /// <summary>
        /// Same rule as the hour check, applied to the weekday range.
        /// </summary>
        public bool PodePesquisarPicoDiasSemana()
        {
            return (DataInicialPicoDiasSemana.Date <= DataFinalPicoDiasSemana.ToFinalDia())
                   && !RelacionamentoClienteFormulario.Carregando;
        }


        /// <summary>
        /// Same flow as the hour search, but it uses the weekday range and sets only the second
        /// flag.
        /// </summary>
        private void PesquisarPicoDiasSemana()
        {
            Otus.Infraestrutura.Models.LoaderProcessoService.MostrarLoader("Processando...");

            new Thread(() =>
            {
                try
                {
                    // Second flag true selects the weekday query.
                    _obterMovimentacoes(DataInicialPicoDiasSemana.Date, DataFinalPicoDiasSemana, false, true, false);
                }
                catch (Exception e)
                {
                    ThreadPrincipal.Executar(() => HelperException.ShowLastException(e));
                }
                finally
                {
                    ThreadPrincipal.Executar(Otus.Infraestrutura.Models.LoaderProcessoService.EsconderLoader);
                }
            }).Start();
        }


        /// <summary>
        /// Year search. It has no enable check, because any AnoBasePicoMeses yields a valid range.
        /// </summary>
        private void PesquisarPicoMeses()
        {
            Otus.Infraestrutura.Models.LoaderProcessoService.MostrarLoader("Processando...");

            new Thread(() =>
            {
                try
                {
                    // Builds 00:00:00 on 1 January through 23:59:59 on 31 December of the base
                    // year, and sets only the third flag. For example, any date in year Y gives
                    // the range from the first to the last second of Y.
                    _obterMovimentacoes(
                        new DateTime(AnoBasePicoMeses.Year, 1, 1, 0, 0, 0),
                        new DateTime(AnoBasePicoMeses.Year, 12, 31, 23, 59, 59), false, false, true);
                }
                catch (Exception e)
                {
                    ThreadPrincipal.Executar(() => HelperException.ShowLastException(e));
                }
                finally
                {
                    ThreadPrincipal.Executar(Otus.Infraestrutura.Models.LoaderProcessoService.EsconderLoader);
                }
            }).Start();
        }

        /// <summary>
        /// Receives hour-search results and rebuilds MovimentacoesHorario through
        /// ThreadPrincipal.Executar. Sales at 14:05, 14:50 and 09:10 with Totals 10, 20 and 5 give
        /// 14:00 = 2 and 09:00 = 1 in count mode, and 14:00 = 30 and 09:00 = 5 in value mode.
        /// </summary>
        public void SetarPicoHorarios(IEnumerable<VendaPeriodoDto> result)
        {
            ThreadPrincipal.Executar(() =>
            {
                // Count mode applies when there is no criterion list or the selected Codigo is 1.
                // If the list exists but nothing is selected, the null-conditional yields false
                // and the chart sums Total instead.
                if (CriterioPesquisaHorario.IsNull() || CriterioPesquisaHorario?.ItemSelecionado?.Codigo == 1)
                {
                    // A new list is assigned before filling, so the property setter replaces the
                    // old chart data rather than appending to it.
                    MovimentacoesHorario = new Lista<DescricaoValor>();
                    // Each bucket runs its own pass over result, so the sequence is enumerated 24
                    // times. A lazily evaluated query would be re-run on each pass.
                    MovimentacoesHorario.Adicionar(new DescricaoValor("01:00", result.Count(x => x.DataHoraEmissao.Hour.Equals(1))));
                    MovimentacoesHorario.Adicionar(new DescricaoValor("02:00", result.Count(x => x.DataHoraEmissao.Hour.Equals(2))));
                    MovimentacoesHorario.Adicionar(new DescricaoValor("03:00", result.Count(x => x.DataHoraEmissao.Hour.Equals(3))));
                    MovimentacoesHorario.Adicionar(new DescricaoValor("04:00", result.Count(x => x.DataHoraEmissao.Hour.Equals(4))));
                    MovimentacoesHorario.Adicionar(new DescricaoValor("05:00", result.Count(x => x.DataHoraEmissao.Hour.Equals(5))));
                    MovimentacoesHorario.Adicionar(new DescricaoValor("06:00", result.Count(x => x.DataHoraEmissao.Hour.Equals(6))));
                    MovimentacoesHorario.Adicionar(new DescricaoValor("07:00", result.Count(x => x.DataHoraEmissao.Hour.Equals(7))));
                    MovimentacoesHorario.Adicionar(new DescricaoValor("08:00", result.Count(x => x.DataHoraEmissao.Hour.Equals(8))));
                    MovimentacoesHorario.Adicionar(new DescricaoValor("09:00", result.Count(x => x.DataHoraEmissao.Hour.Equals(9))));
                    MovimentacoesHorario.Adicionar(new DescricaoValor("10:00", result.Count(x => x.DataHoraEmissao.Hour.Equals(10))));
                    MovimentacoesHorario.Adicionar(new DescricaoValor("11:00", result.Count(x => x.DataHoraEmissao.Hour.Equals(11))));
                    MovimentacoesHorario.Adicionar(new DescricaoValor("12:00", result.Count(x => x.DataHoraEmissao.Hour.Equals(12))));
                    MovimentacoesHorario.Adicionar(new DescricaoValor("13:00", result.Count(x => x.DataHoraEmissao.Hour.Equals(13))));
                    MovimentacoesHorario.Adicionar(new DescricaoValor("14:00", result.Count(x => x.DataHoraEmissao.Hour.Equals(14))));
                    MovimentacoesHorario.Adicionar(new DescricaoValor("15:00", result.Count(x => x.DataHoraEmissao.Hour.Equals(15))));
                    MovimentacoesHorario.Adicionar(new DescricaoValor("16:00", result.Count(x => x.DataHoraEmissao.Hour.Equals(16))));
                    MovimentacoesHorario.Adicionar(new DescricaoValor("17:00", result.Count(x => x.DataHoraEmissao.Hour.Equals(17))));
                    MovimentacoesHorario.Adicionar(new DescricaoValor("18:00", result.Count(x => x.DataHoraEmissao.Hour.Equals(18))));
                    MovimentacoesHorario.Adicionar(new DescricaoValor("19:00", result.Count(x => x.DataHoraEmissao.Hour.Equals(19))));
                    MovimentacoesHorario.Adicionar(new DescricaoValor("20:00", result.Count(x => x.DataHoraEmissao.Hour.Equals(20))));
                    MovimentacoesHorario.Adicionar(new DescricaoValor("21:00", result.Count(x => x.DataHoraEmissao.Hour.Equals(21))));
                    MovimentacoesHorario.Adicionar(new DescricaoValor("22:00", result.Count(x => x.DataHoraEmissao.Hour.Equals(22))));
                    MovimentacoesHorario.Adicionar(new DescricaoValor("23:00", result.Count(x => x.DataHoraEmissao.Hour.Equals(23))));
                    // Midnight sales, hour 0, go into the final 00:00 bucket, so the chart reads
                    // from 01:00 to 00:00.
                    MovimentacoesHorario.Adicionar(new DescricaoValor("00:00", result.Count(x => x.DataHoraEmissao.Hour.Equals(0))));
                }
                else
                {
                    // Value mode keeps the same 24 buckets in the same order, but each holds the
                    // sum of Total for its hour. An hour with no sales sums to 0.
                    MovimentacoesHorario = new Lista<DescricaoValor>();
                    MovimentacoesHorario.Adicionar(new DescricaoValor("01:00", result.Where(x => x.DataHoraEmissao.Hour.Equals(1)).Sum(y => y.Total)));
                    MovimentacoesHorario.Adicionar(new DescricaoValor("02:00", result.Where(x => x.DataHoraEmissao.Hour.Equals(2)).Sum(y => y.Total)));
                    MovimentacoesHorario.Adicionar(new DescricaoValor("03:00", result.Where(x => x.DataHoraEmissao.Hour.Equals(3)).Sum(y => y.Total)));
                    MovimentacoesHorario.Adicionar(new DescricaoValor("04:00", result.Where(x => x.DataHoraEmissao.Hour.Equals(4)).Sum(y => y.Total)));
                    MovimentacoesHorario.Adicionar(new DescricaoValor("05:00", result.Where(x => x.DataHoraEmissao.Hour.Equals(5)).Sum(y => y.Total)));
                    MovimentacoesHorario.Adicionar(new DescricaoValor("06:00", result.Where(x => x.DataHoraEmissao.Hour.Equals(6)).Sum(y => y.Total)));
                    MovimentacoesHorario.Adicionar(new DescricaoValor("07:00", result.Where(x => x.DataHoraEmissao.Hour.Equals(7)).Sum(y => y.Total)));
                    MovimentacoesHorario.Adicionar(new DescricaoValor("08:00", result.Where(x => x.DataHoraEmissao.Hour.Equals(8)).Sum(y => y.Total)));
                    MovimentacoesHorario.Adicionar(new DescricaoValor("09:00", result.Where(x => x.DataHoraEmissao.Hour.Equals(9)).Sum(y => y.Total)));
                    MovimentacoesHorario.Adicionar(new DescricaoValor("10:00", result.Where(x => x.DataHoraEmissao.Hour.Equals(10)).Sum(y => y.Total)));
                    MovimentacoesHorario.Adicionar(new DescricaoValor("11:00", result.Where(x => x.DataHoraEmissao.Hour.Equals(11)).Sum(y => y.Total)));
                    MovimentacoesHorario.Adicionar(new DescricaoValor("12:00", result.Where(x => x.DataHoraEmissao.Hour.Equals(12)).Sum(y => y.Total)));
                    MovimentacoesHorario.Adicionar(new DescricaoValor("13:00", result.Where(x => x.DataHoraEmissao.Hour.Equals(13)).Sum(y => y.Total)));
                    MovimentacoesHorario.Adicionar(new DescricaoValor("14:00", result.Where(x => x.DataHoraEmissao.Hour.Equals(14)).Sum(y => y.Total)));
                    MovimentacoesHorario.Adicionar(new DescricaoValor("15:00", result.Where(x => x.DataHoraEmissao.Hour.Equals(15)).Sum(y => y.Total)));
                    MovimentacoesHorario.Adicionar(new DescricaoValor("16:00", result.Where(x => x.DataHoraEmissao.Hour.Equals(16)).Sum(y => y.Total)));
                    MovimentacoesHorario.Adicionar(new DescricaoValor("17:00", result.Where(x => x.DataHoraEmissao.Hour.Equals(17)).Sum(y => y.Total)));
                    MovimentacoesHorario.Adicionar(new DescricaoValor("18:00", result.Where(x => x.DataHoraEmissao.Hour.Equals(18)).Sum(y => y.Total)));
                    MovimentacoesHorario.Adicionar(new DescricaoValor("19:00", result.Where(x => x.DataHoraEmissao.Hour.Equals(19)).Sum(y => y.Total)));
                    MovimentacoesHorario.Adicionar(new DescricaoValor("20:00", result.Where(x => x.DataHoraEmissao.Hour.Equals(20)).Sum(y => y.Total)));
                    MovimentacoesHorario.Adicionar(new DescricaoValor("21:00", result.Where(x => x.DataHoraEmissao.Hour.Equals(21)).Sum(y => y.Total)));
                    MovimentacoesHorario.Adicionar(new DescricaoValor("22:00", result.Where(x => x.DataHoraEmissao.Hour.Equals(22)).Sum(y => y.Total)));
                    MovimentacoesHorario.Adicionar(new DescricaoValor("23:00", result.Where(x => x.DataHoraEmissao.Hour.Equals(23)).Sum(y => y.Total)));
                    MovimentacoesHorario.Adicionar(new DescricaoValor("00:00", result.Where(x => x.DataHoraEmissao.Hour.Equals(0)).Sum(y => y.Total)));
                }

                // The print button is shown only when at least one sale came back. An empty result
                // still builds all 24 zero buckets but hides printing.
                ImprimirGraficoPicoHorariosVisivel = result.Any();
            });
        }


        /// <summary>
        /// Receives year-search results and fills twelve month buckets, Janeiro to Dezembro, keyed
        /// on DataHoraEmissao.Month values 1 to 12. It uses the same count-or-value rule as the
        /// hour chart.
        /// </summary>
        public void SetarPicoMeses(IEnumerable<VendaPeriodoDto> result)
        {
            ThreadPrincipal.Executar(() =>
            {
                // Uses the same criterion test as the hours chart, applied to
                // CriterioPesquisaMeses.
                if (CriterioPesquisaMeses.IsNull() || CriterioPesquisaMeses?.ItemSelecionado?.Codigo == 1)
                {
                    MovimentacoesMes = new Lista<DescricaoValor>();
                    MovimentacoesMes.Adicionar(new DescricaoValor("Janeiro", result.Count(x => x.DataHoraEmissao.Month.Equals(1))));
                    MovimentacoesMes.Adicionar(new DescricaoValor("Fevereiro", result.Count(x => x.DataHoraEmissao.Month.Equals(2))));
                    MovimentacoesMes.Adicionar(new DescricaoValor("Março", result.Count(x => x.DataHoraEmissao.Month.Equals(3))));
                    MovimentacoesMes.Adicionar(new DescricaoValor("Abril", result.Count(x => x.DataHoraEmissao.Month.Equals(4))));
                    MovimentacoesMes.Adicionar(new DescricaoValor("Maio", result.Count(x => x.DataHoraEmissao.Month.Equals(5))));
                    MovimentacoesMes.Adicionar(new DescricaoValor("Junho", result.Count(x => x.DataHoraEmissao.Month.Equals(6))));
                    MovimentacoesMes.Adicionar(new DescricaoValor("Julho", result.Count(x => x.DataHoraEmissao.Month.Equals(7))));
                    MovimentacoesMes.Adicionar(new DescricaoValor("Agosto", result.Count(x => x.DataHoraEmissao.Month.Equals(8))));
                    MovimentacoesMes.Adicionar(new DescricaoValor("Setembro", result.Count(x => x.DataHoraEmissao.Month.Equals(9))));
                    MovimentacoesMes.Adicionar(new DescricaoValor("Outubro", result.Count(x => x.DataHoraEmissao.Month.Equals(10))));
                    MovimentacoesMes.Adicionar(new DescricaoValor("Novembro", result.Count(x => x.DataHoraEmissao.Month.Equals(11))));
                    MovimentacoesMes.Adicionar(new DescricaoValor("Dezembro", result.Count(x => x.DataHoraEmissao.Month.Equals(12))));

                }
                else
                {
                    // Value mode: each month holds the sum of Total for sales issued in that
                    // month.
                    MovimentacoesMes = new Lista<DescricaoValor>();
                    MovimentacoesMes.Adicionar(new DescricaoValor("Janeiro", result.Where(x => x.DataHoraEmissao.Month.Equals(1)).Sum(y => y.Total)));
                    MovimentacoesMes.Adicionar(new DescricaoValor("Fevereiro", result.Where(x => x.DataHoraEmissao.Month.Equals(2)).Sum(y => y.Total)));
                    MovimentacoesMes.Adicionar(new DescricaoValor("Março", result.Where(x => x.DataHoraEmissao.Month.Equals(3)).Sum(y => y.Total)));
                    MovimentacoesMes.Adicionar(new DescricaoValor("Abril", result.Where(x => x.DataHoraEmissao.Month.Equals(4)).Sum(y => y.Total)));
                    MovimentacoesMes.Adicionar(new DescricaoValor("Maio", result.Where(x => x.DataHoraEmissao.Month.Equals(5)).Sum(y => y.Total)));
                    MovimentacoesMes.Adicionar(new DescricaoValor("Junho", result.Where(x => x.DataHoraEmissao.Month.Equals(6)).Sum(y => y.Total)));
                    MovimentacoesMes.Adicionar(new DescricaoValor("Julho", result.Where(x => x.DataHoraEmissao.Month.Equals(7)).Sum(y => y.Total)));
                    MovimentacoesMes.Adicionar(new DescricaoValor("Agosto", result.Where(x => x.DataHoraEmissao.Month.Equals(8)).Sum(y => y.Total)));
                    MovimentacoesMes.Adicionar(new DescricaoValor("Setembro", result.Where(x => x.DataHoraEmissao.Month.Equals(9)).Sum(y => y.Total)));
                    MovimentacoesMes.Adicionar(new DescricaoValor("Outubro", result.Where(x => x.DataHoraEmissao.Month.Equals(10)).Sum(y => y.Total)));
                    MovimentacoesMes.Adicionar(new DescricaoValor("Novembro", result.Where(x => x.DataHoraEmissao.Month.Equals(11)).Sum(y => y.Total)));
                    MovimentacoesMes.Adicionar(new DescricaoValor("Dezembro", result.Where(x => x.DataHoraEmissao.Month.Equals(12)).Sum(y => y.Total)));
                }

                // The month print button is visible only if any sale was returned.
                ImprimirGraficoPicoMesesVisivel = result.Any();
            });
        }

        /// <summary>
        /// Receives weekday-search results and fills seven buckets from Sunday to Saturday,
        /// following the DayOfWeek enum order. Sales on two Mondays with Totals 4 and 6 give
        /// Segunda = 2 in count mode and 10 in value mode.
        /// </summary>
        public void SetarPicoDiasSemana(IEnumerable<VendaPeriodoDto> result)
        {
            ThreadPrincipal.Executar(() =>
            {
                // The weekday chart uses its own criterion list, so it can count while the other
                // charts sum.
                if (CriterioPesquisaDiaSemana.IsNull() || CriterioPesquisaDiaSemana?.ItemSelecionado?.Codigo == 1)
                {
                    MovimentacoesDiasSemana = new Lista<DescricaoValor>();
                    MovimentacoesDiasSemana.Adicionar(new DescricaoValor("Domingo", result.Count(x => x.DataHoraEmissao.DayOfWeek == DayOfWeek.Sunday)));
                    MovimentacoesDiasSemana.Adicionar(new DescricaoValor("Segunda", result.Count(x => x.DataHoraEmissao.DayOfWeek == DayOfWeek.Monday)));
                    MovimentacoesDiasSemana.Adicionar(new DescricaoValor("Terça", result.Count(x => x.DataHoraEmissao.DayOfWeek == DayOfWeek.Tuesday)));
                    MovimentacoesDiasSemana.Adicionar(new DescricaoValor("Quarta", result.Count(x => x.DataHoraEmissao.DayOfWeek == DayOfWeek.Wednesday)));
                    MovimentacoesDiasSemana.Adicionar(new DescricaoValor("Quinta", result.Count(x => x.DataHoraEmissao.DayOfWeek == DayOfWeek.Thursday)));
                    MovimentacoesDiasSemana.Adicionar(new DescricaoValor("Sexta", result.Count(x => x.DataHoraEmissao.DayOfWeek == DayOfWeek.Friday)));
                    MovimentacoesDiasSemana.Adicionar(new DescricaoValor("Sábado", result.Count(x => x.DataHoraEmissao.DayOfWeek == DayOfWeek.Saturday)));
                }
                else
                {
                    // Value mode: each weekday bucket sums Total for sales issued on that day.
                    MovimentacoesDiasSemana = new Lista<DescricaoValor>();
                    MovimentacoesDiasSemana.Adicionar(new DescricaoValor("Domingo", result.Where(x => x.DataHoraEmissao.DayOfWeek == DayOfWeek.Sunday).Sum(y => y.Total)));
                    MovimentacoesDiasSemana.Adicionar(new DescricaoValor("Segunda", result.Where(x => x.DataHoraEmissao.DayOfWeek == DayOfWeek.Monday).Sum(y => y.Total)));
                    MovimentacoesDiasSemana.Adicionar(new DescricaoValor("Terça", result.Where(x => x.DataHoraEmissao.DayOfWeek == DayOfWeek.Tuesday).Sum(y => y.Total)));
                    MovimentacoesDiasSemana.Adicionar(new DescricaoValor("Quarta", result.Where(x => x.DataHoraEmissao.DayOfWeek == DayOfWeek.Wednesday).Sum(y => y.Total)));
                    MovimentacoesDiasSemana.Adicionar(new DescricaoValor("Quinta", result.Where(x => x.DataHoraEmissao.DayOfWeek == DayOfWeek.Thursday).Sum(y => y.Total)));
                    MovimentacoesDiasSemana.Adicionar(new DescricaoValor("Sexta", result.Where(x => x.DataHoraEmissao.DayOfWeek == DayOfWeek.Friday).Sum(y => y.Total)));
                    MovimentacoesDiasSemana.Adicionar(new DescricaoValor("Sábado", result.Where(x => x.DataHoraEmissao.DayOfWeek == DayOfWeek.Saturday).Sum(y => y.Total)));
                }

                // The weekday print button is shown only when result is non-empty.
                ImprimirGraficoPicoDiasSemanaVisivel = result.Any();
            });
        }

        /// <summary>
        /// Fixed tag handed to the printing service for the hour chart. It must stay distinct from
        /// the other two tags.
        /// </summary>
        public string TagPicoHorarios
        {
            get { return "TagPicoHorarios"; }
        }

        public string TituloPicoHorario
        {
            get { return "Vendas por horário"; }
        }

        /// <summary>
        /// Passes the command parameter, tag and title to the printing service returned by
        /// DadosSistema. The service decides how to use them.
        /// </summary>
        private void ImprimirGraficoPicoHorarios(object obj)
        {
            Infraestrutura.Models.DadosSistema.GetImpressaoGraficoService().ImprimirGrafico(obj, TagPicoHorarios, TituloPicoHorario);
        }

        /// <summary>
        /// Bound to the hour-chart print button. SetarPicoHorarios sets it after every result.
        /// </summary>
        public bool ImprimirGraficoPicoHorariosVisivel
        {
            get { return GetProperty(() => ImprimirGraficoPicoHorariosVisivel); }
            set { SetProperty(() => ImprimirGraficoPicoHorariosVisivel, value); }
        }

        /// <summary>
        /// Fixed tag identifying the weekday chart to the printing service.
        /// </summary>
        public string TagPicoDiasSemana
        {
            get { return "TagPicoDiasSemana"; }
        }

        public string TituloPicoDiasSemana
        {
            get { return "Vendas por dia da semana"; }
        }

        /// <summary>
        /// Same printing call as the hour chart, with the weekday tag and title.
        /// </summary>
        private void ImprimirGraficoPicoDiasSemana(object obj)
        {
            Infraestrutura.Models.DadosSistema.GetImpressaoGraficoService().ImprimirGrafico(obj, TagPicoDiasSemana, TituloPicoDiasSemana);
        }

        public bool ImprimirGraficoPicoDiasSemanaVisivel
        {
            get { return GetProperty(() => ImprimirGraficoPicoDiasSemanaVisivel); }
            set { SetProperty(() => ImprimirGraficoPicoDiasSemanaVisivel, value); }
        }

        /// <summary>
        /// Fixed tag identifying the month chart to the printing service.
        /// </summary>
        public string TagPicoMeses
        {
            get { return "TagPicoMeses"; }
        }

        public string TituloPicoVendasMes
        {
            get { return "Vendas por meses"; }
        }

        /// <summary>
        /// Same printing call as the hour chart, with the month tag and title.
        /// </summary>
        private void ImprimirGraficoPicoMeses(object obj)
        {
            Infraestrutura.Models.DadosSistema.GetImpressaoGraficoService().ImprimirGrafico(obj, TagPicoMeses, TituloPicoVendasMes);
        }

        public bool ImprimirGraficoPicoMesesVisivel
        {
            get { return GetProperty(() => ImprimirGraficoPicoMesesVisivel); }
            set { SetProperty(() => ImprimirGraficoPicoMesesVisivel, value); }
        }


        /// <summary>
        /// Sets the defaults when the view model is projected. Both ranges start seven days back,
        /// with the current time kept, and end at today's date at midnight. The month base is now,
        /// so the current year is used. The three criterion lists are also built here. The search
        /// and Setar methods depend on these values, so this must run before any search.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            // The time of day kept here is dropped later, because the searches and checks use
            // .Date on the start.
            DataInicialPicoHorarios = DateTime.Now.AddDays(-7);
            DataFinalPicoHorarios = DateTime.Now.Date;
            DataInicialPicoDiasSemana = DateTime.Now.AddDays(-7);
            DataFinalPicoDiasSemana = DateTime.Now.Date;
            AnoBasePicoMeses = DateTime.Now;

            // Two criteria: Codigo 1 for sale count and Codigo 2 for sale value. The Setar methods
            // treat 1 as count and every other code as value.
            var list = new List<CodigoDescricaoDto>()
            {
                new CodigoDescricaoDto() { Codigo = 1,Descricao = "Quantidade de vendas" },
                new CodigoDescricaoDto() { Codigo = 2, Descricao = "Valor das vendas" }
            };

            // Each chart gets its own Lista, so its selection is independent, though all three
            // hold the same two CodigoDescricaoDto objects from list.
            CriterioPesquisaHorario = new Lista<CodigoDescricaoDto>();
            CriterioPesquisaHorario.Adicionar(list);
            // PosicionarNoPrimeiro is called on each list after filling, so each starts on the
            // first entry, Codigo 1.
            CriterioPesquisaHorario.PosicionarNoPrimeiro();

            CriterioPesquisaDiaSemana = new Lista<CodigoDescricaoDto>();
            CriterioPesquisaDiaSemana.Adicionar(list);
            CriterioPesquisaDiaSemana.PosicionarNoPrimeiro();

            CriterioPesquisaMeses = new Lista<CodigoDescricaoDto>();
            CriterioPesquisaMeses.Adicionar(list);
            CriterioPesquisaMeses.PosicionarNoPrimeiro();
        }


        /// <summary>
        /// Command properties have public setters, but the constructor is the only place in this
        /// class that assigns them.
        /// </summary>
        public ICommand PesquisarPicoHorariosCommand { get; set; }

        public ICommand PesquisarPicoDiasSemanaCommand { get; set; }

        public ICommand PesquisarPicoMesesCommand { get; set; }

        public ICommand ImprimirGraficoPicoHorariosCommand { get; set; }

        public ICommand ImprimirGraficoPicoDiasSemanaCommand { get; set; }

        public ICommand ImprimirGraficoPicoMesesCommand { get; set; }
    }
}
