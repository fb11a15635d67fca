/*
 * Drives three hosting charts and their print actions: a daily occupancy rate over a date range, a
 * count of stays per month and an average daily rate per month. Each search shows a loader and
 * calls the injected delegate on a new background thread, setting exactly one of the three boolean
 * flags. The three public Setar methods, which this class does not call itself, rebuild the
 * matching chart list inside ThreadPrincipal.Executar and update the print-button visibility.
 * ProjectedAsViewModel sets the default dates and the Check-in/Check-out criteria, so it must run
 * before criterion codes are read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using DevExpress.Xpf.Editors.Helpers;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.Models;
using Otus.Modulo.RelacionamentoClientes.Views;

namespace Otus.Modulo.RelacionamentoClientes.ViewModels
{
    public class GraficosHospedagensViewModel : ViewModelDtoBase<IEnumerable<PessoaDto>>
    {
        /// <summary>
        /// Runs the actual query; the parameters are start, end and three flags selecting
        /// days-of-week, months or average daily rate, in that order.
        /// </summary>
        private readonly Action<DateTime, DateTime, bool, bool,bool> _obterHospedagens;
        public GraficosHospedagensViewModel(Action<DateTime, DateTime, bool, bool, bool> obterHospedagens) : base(Enumerable.Empty<PessoaDto>())
        {
            _obterHospedagens = obterHospedagens;
            // Both lists start empty so the charts can bind before any search; the Setar methods
            // later replace them with new instances rather than clearing them, and the change
            // reaches the view through SetProperty. MediaDiarias is not created here and is first
            // assigned in SetarMediaDiarias.
            HospedagensDiasSemana = new Lista<DescricaoValor>();
            HospedagensMes = new Lista<DescricaoValor>();

            // Only this search has a can-execute rule; the month and average searches can always
            // run.
            PesquisarHospedagensDiasSemanaCommand = new DelegateCommand( PesquisarHospedagensDiasSemana, PodePesquisarHospedagensDiasSemana);
            PesquisarHospedagensMesesCommand = new DelegateCommand(PesquisarHospedagensMeses);
            PesquisarMediaDiariasCommand = new DelegateCommand(PesquisarMediaDiarias);
            ImprimirHospedagensDiasSemanaCommand=new DelegateCommand<object>(ImprimirHospedagensDiasSemana);
            ImprimirHospedagensMesCommand = new DelegateCommand<object>(ImprimirHospedagensMes);
            ImprimirMediaDiariasCommand = new DelegateCommand<object>(ImprimirMediaDiarias);
        }

        /// <summary>
        /// Allows the occupancy search when the start date is not after the end of the final day
        /// and the form is not loading. Comparing against ToFinalDia of the end date lets the start
        /// and end fall on the same day.
        /// </summary>
        public bool PodePesquisarHospedagensDiasSemana()
        {
            return DataInicialHospedagensDiasSemana.Date <= HelperDate.ToFinalDia(DataFinalHospedagensDiasSemana) &&
                   !RelacionamentoClienteFormulario.Carregando;
        }
        public DateTime DataInicialHospedagensDiasSemana
        {
            get { return GetProperty(() => DataInicialHospedagensDiasSemana); }
            set { SetProperty(() => DataInicialHospedagensDiasSemana, value); }
        }
        public DateTime DataFinalHospedagensDiasSemana
        {
            get { return GetProperty(() => DataFinalHospedagensDiasSemana); }
            set { SetProperty(() => DataFinalHospedagensDiasSemana, value); }
        }
        public DateTime AnoBaseHospedagensMeses
        {
            get { return GetProperty(() => AnoBaseHospedagensMeses); }
            set { SetProperty(() => AnoBaseHospedagensMeses, value); }
        }
        public DateTime AnoBaseMediaDiarias
        {
            get { return GetProperty(() => AnoBaseMediaDiarias); }
            set { SetProperty(() => AnoBaseMediaDiarias, value); }
        }
        public Lista<DescricaoValor> HospedagensDiasSemana
        {
            get { return GetProperty(() => HospedagensDiasSemana); }
            set { SetProperty(() => HospedagensDiasSemana, value); }
        }
        public Lista<DescricaoValor> HospedagensMes
        {
            get { return GetProperty(() => HospedagensMes); }
            set { SetProperty(() => HospedagensMes, value); }
        }
        public Lista<DescricaoValor> MediaDiarias
        {
            get { return GetProperty(() => MediaDiarias); }
            set { SetProperty(() => MediaDiarias, value); }
        }
        /// <summary>
        /// Each search follows the same pattern. The loader is shown on the calling thread, the
        /// delegate runs on a new thread, and any exception is shown and the loader hidden through
        /// ThreadPrincipal.Executar. The finally block hides the loader even when the query throws.
        /// </summary>
        private void PesquisarHospedagensDiasSemana()
        {
            LoaderProcessoService.MostrarLoader("Processando...");
            new Thread(() =>
            {
                try
                {
                    // The start is cut to midnight but the end is passed as stored, so its time of
                    // day reaches the query unchanged; the flags (true, false, false) select the
                    // days-of-week query.
                    _obterHospedagens(DataInicialHospedagensDiasSemana.Date, DataFinalHospedagensDiasSemana, true, false,false);
                }
                catch (Exception ex)
                {
                    // The exception is captured in the closure and displayed through
                    // ThreadPrincipal.Executar instead of on the worker thread.
                    ThreadPrincipal.Executar(() => HelperException.ShowLastException(ex));
                }
                finally
                {
                    ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);
                }
            }).Start();
        }
        private void PesquisarHospedagensMeses()
        {
            LoaderProcessoService.MostrarLoader("Processando...");
            new Thread(() =>
            {
                try
                {
                    // Only the year of the chosen date matters: any date in a year Y becomes
                    // January 1 00:00:00 to December 31 23:59:59 of Y, and the flags (false, true,
                    // false) select the month query.
                    _obterHospedagens(new DateTime(AnoBaseHospedagensMeses.Year, 1, 1, 0, 0, 0), new DateTime(AnoBaseHospedagensMeses.Year, 12, 31, 23, 59, 59), false, true,false);
                }
                catch (Exception ex)
                {
                    ThreadPrincipal.Executar(() => HelperException.ShowLastException(ex));
                }
                finally
                {
                    ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);
                }
            }).Start();
        }
        private void PesquisarMediaDiarias()
        {
            LoaderProcessoService.MostrarLoader("Processando...");
            new Thread(() =>
            {
                try
                {
                    // Same whole-year range as the month search, built from AnoBaseMediaDiarias,
                    // with the flags (false, false, true) selecting the average daily rate query.
                    _obterHospedagens(new DateTime(AnoBaseMediaDiarias.Year, 1, 1, 0, 0, 0), new DateTime(AnoBaseMediaDiarias.Year, 12, 31, 23, 59, 59), false, false, true);
                }
                catch (Exception ex)
                {
                    ThreadPrincipal.Executar(() => HelperException.ShowLastException(ex));
                }
                finally
                {
                    ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);
                }
            }).Start();
        }
        /// <summary>
        /// Filled in ProjectedAsViewModel with codes 1 (Check-in) and 2 (Check-out); SetarPicoMeses
        /// reads the selected code of CriterioPesquisaMeses.
        /// </summary>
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
        /// Rebuilds the twelve month bars, Janeiro to Dezembro, from report rows. Only the month is
        /// compared and the year is ignored, so rows from different years land in the same bar. The
        /// result is enumerated once per month and once more for Any.
        /// </summary>
        public void SetarPicoMeses(IEnumerable<HospedagemRelatorioDto> result)
        {
            ThreadPrincipal.Executar(() =>
            {
                // The check-in date is used when the criterion list is null or Check-in (code 1)
                // is selected. If the list exists but nothing is selected, the null-conditional
                // comparison is false, so the check-out date is used.
                if (HelperObject.IsNull(CriterioPesquisaMeses) ||
                    CriterioPesquisaMeses?.ItemSelecionado?.Codigo == 1)
                {
                    // Counts rows per month of DataInicial; for example, three stays starting in
                    // March and one in April give Março = 3 and Abril = 1, and every other month
                    // 0.
                    HospedagensMes=new Lista<DescricaoValor>();
                    HospedagensMes.Adicionar(new DescricaoValor("Janeiro",
                        result.Count(x => x.DataInicial.Month.Equals(1))));
                    HospedagensMes.Adicionar(new DescricaoValor("Fevereiro",
                        result.Count(x => x.DataInicial.Month.Equals(2))));
                    HospedagensMes.Adicionar(new DescricaoValor("Março",
                        result.Count(x => x.DataInicial.Month.Equals(3))));
                    HospedagensMes.Adicionar(new DescricaoValor("Abril",
                        result.Count(x => x.DataInicial.Month.Equals(4))));
                    HospedagensMes.Adicionar(new DescricaoValor("Maio",
                        result.Count(x => x.DataInicial.Month.Equals(5))));
                    HospedagensMes.Adicionar(new DescricaoValor("Junho",
                        result.Count(x => x.DataInicial.Month.Equals(6))));
                    HospedagensMes.Adicionar(new DescricaoValor("Julho",
                        result.Count(x => x.DataInicial.Month.Equals(7))));
                    HospedagensMes.Adicionar(new DescricaoValor("Agosto",
                        result.Count(x => x.DataInicial.Month.Equals(8))));
                    HospedagensMes.Adicionar(new DescricaoValor("Setembro",
                        result.Count(x => x.DataInicial.Month.Equals(9))));
                    HospedagensMes.Adicionar(new DescricaoValor("Outubro",
                        result.Count(x => x.DataInicial.Month.Equals(10))));
                    HospedagensMes.Adicionar(new DescricaoValor("Novembro",
                        result.Count(x => x.DataInicial.Month.Equals(11))));
                    HospedagensMes.Adicionar(new DescricaoValor("Dezembro",
                        result.Count(x => x.DataInicial.Month.Equals(12))));
                }
                else
                {
                    // Same twelve bars, but each row is counted in the month of DataFinal.
                    HospedagensMes=new Lista<DescricaoValor>();
                    HospedagensMes.Adicionar(new DescricaoValor("Janeiro",
                        result.Count(x => x.DataFinal.Month.Equals(1))));
                    HospedagensMes.Adicionar(new DescricaoValor("Fevereiro",
                        result.Count(x => x.DataFinal.Month.Equals(2))));
                    HospedagensMes.Adicionar(new DescricaoValor("Março",
                        result.Count(x => x.DataFinal.Month.Equals(3))));
                    HospedagensMes.Adicionar(new DescricaoValor("Abril",
                        result.Count(x => x.DataFinal.Month.Equals(4))));
                    HospedagensMes.Adicionar(new DescricaoValor("Maio",
                        result.Count(x => x.DataFinal.Month.Equals(5))));
                    HospedagensMes.Adicionar(new DescricaoValor("Junho",
                        result.Count(x => x.DataFinal.Month.Equals(6))));
                    HospedagensMes.Adicionar(new DescricaoValor("Julho",
                        result.Count(x => x.DataFinal.Month.Equals(7))));
                    HospedagensMes.Adicionar(new DescricaoValor("Agosto",
                        result.Count(x => x.DataFinal.Month.Equals(8))));
                    HospedagensMes.Adicionar(new DescricaoValor("Setembro",
                        result.Count(x => x.DataFinal.Month.Equals(9))));
                    HospedagensMes.Adicionar(new DescricaoValor("Outubro",
                        result.Count(x => x.DataFinal.Month.Equals(10))));
                    HospedagensMes.Adicionar(new DescricaoValor("Novembro",
                        result.Count(x => x.DataFinal.Month.Equals(11))));
                    HospedagensMes.Adicionar(new DescricaoValor("Dezembro",
                        result.Count(x => x.DataFinal.Month.Equals(12))));
                }

                // The print button is shown only when there is at least one row and the form is
                // not loading; this is evaluated once when the chart is built.
                ImprimirHospedagensMesVisivel = result.Any() && !RelacionamentoClienteFormulario.Carregando;
            });
        }
        /// <summary>
        /// Builds one bar per day from dataInicial onward. Each bar is the percentage of rooms
        /// occupied that day: distinct rooms with a stay covering the day, divided by all rooms
        /// linked to active room groupings.
        /// </summary>
        public void SetarPicoDiasSemana(IEnumerable<HospedagemRelatorioDto> result, DateTime dataInicial, DateTime dataFinal)
        {
            ThreadPrincipal.Executar(() =>
            {
                HospedagensDiasSemana=new Lista<DescricaoValor>();
                // The room total comes from the service on every call, by flattening
                // QuartosVinculados across all active groupings; a room linked to two groupings is
                // counted twice.
                var totalQuartos = DadosSistema.GetService().Canal<MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo.IAgrupamentoQuartoModuleService,
                        IEnumerable<MelriRa.Application.Main.Dto.Cadastros.AgrupamentoQuarto.AgrupamentoQuartoDto>>(x => x.ObterAgrupamentosAtivos())
                    .SelectMany(x => x.QuartosVinculados);

                // Converted to decimal so the occupancy division below is done in decimal.
                var totalQuartosConv = ObjectToDecimalConverter.TryConvertToDecimal(totalQuartos.Count());

                var agregado = dataFinal.Date.AddDays(1);
                var diffTotal = HelperDate.ToFinalDia(dataInicial).AddDays(-1);
                // The number of bars comes from HelperDate.QuantosDiasEntreDatas, applied to the
                // day after the end date and the end of the day before the start date.
                var qtdDia = HelperDate.QuantosDiasEntreDatas(agregado, diffTotal);
                for (int i = 0; i < qtdDia; i++)
                {
                    // The extra second puts each day's test point just after midnight, so on the
                    // check-in day it is strictly greater than DataInicial.Date. At exactly
                    // midnight, the strict comparison below would drop that day.
                    var dataAtual = dataInicial.Date.AddDays(i).AddSeconds(1);
                    // A stay counts for a day when the test point is after midnight of its
                    // check-in date and before ToFinalDia of its check-out date. Distinct on
                    // Quarto keeps two overlapping rows for the same room from counting twice.
                    var totalReservada =ObjectToDecimalConverter.TryConvertToDecimal(result.Where(x => dataAtual > x.DataInicial.Date && dataAtual< HelperDate.ToFinalDia(x.DataFinal)).Select(x=>x.Quarto).Distinct().Count());
                    // Either zero gives 0, which also avoids dividing by zero when no rooms are
                    // registered. For example, 3 rooms occupied of 20 gives 3 / 20 * 100 = 15.00,
                    // and 1 of 3 gives 33.333… truncated (not rounded) to 33.33.
                    var value = HelperDecimal.TruncarDuasCasasDecimais(totalReservada.Equals(decimal.Zero) || totalQuartosConv.Equals(decimal.Zero) ? decimal.Zero:totalReservada / totalQuartosConv * 100);
                    // The label is the day formatted as a short date in the current culture.
                    HospedagensDiasSemana.Adicionar(new DescricaoValor(dataAtual.ToShortDateString(),value));
                }

                ImprimirHospedagensDiasSemanaVisivel = result.Any() && !RelacionamentoClienteFormulario.Carregando;
            });
        }
        /// <summary>
        /// Averages the daily rate values per calendar month over every row's ValoresDiaria. Only
        /// the month of each value's Data is compared, so values from different years are averaged
        /// together.
        /// </summary>
        public void SetarMediaDiarias(IEnumerable<HospedagemRelatorioDto> result)
        {
            ThreadPrincipal.Executar(() =>
            {
                // These queries are lazy; each is enumerated again by Sum and by Count when the
                // bars are built below.
                var valorJaneiro = result.SelectMany(x => x.ValoresDiaria.Where(y => y.Data.Month.Equals(1)));
                var valorFevereiro = result.SelectMany(x => x.ValoresDiaria.Where(y => y.Data.Month.Equals(2)));
                var valorMarco = result.SelectMany(x => x.ValoresDiaria.Where(y => y.Data.Month.Equals(3)));
                var valorAbril = result.SelectMany(x => x.ValoresDiaria.Where(y => y.Data.Month.Equals(4)));
                var valorMaio = result.SelectMany(x => x.ValoresDiaria.Where(y => y.Data.Month.Equals(5)));
                var valorJunho = result.SelectMany(x => x.ValoresDiaria.Where(y => y.Data.Month.Equals(6)));
                var valorJulho = result.SelectMany(x => x.ValoresDiaria.Where(y => y.Data.Month.Equals(7)));
                var valorAgosto = result.SelectMany(x => x.ValoresDiaria.Where(y => y.Data.Month.Equals(8)));
                var valorSetembro = result.SelectMany(x => x.ValoresDiaria.Where(y => y.Data.Month.Equals(9)));
                var valorOutubro = result.SelectMany(x => x.ValoresDiaria.Where(y => y.Data.Month.Equals(10)));
                var valorNovembro = result.SelectMany(x => x.ValoresDiaria.Where(y => y.Data.Month.Equals(11)));
                var valorDezembro = result.SelectMany(x => x.ValoresDiaria.Where(y => y.Data.Month.Equals(12)));

                MediaDiarias = new Lista<DescricaoValor>();
                // Sum divided by count, with a count of zero replaced by one, so an empty month
                // shows 0 instead of failing. For example, March values 100, 150 and 200 give 450
                // / 3 = 150. Unlike the occupancy chart, the result is not truncated.
                MediaDiarias.Adicionar(new DescricaoValor("Janeiro",ObjectToDecimalConverter.TryConvertToDecimal(valorJaneiro.Sum(x => x.Valor)) / (valorJaneiro.Count().Equals(0) ? decimal.One:ObjectToDecimalConverter.TryConvertToDecimal(valorJaneiro.Count()))));
                MediaDiarias.Adicionar(new DescricaoValor("Fevereiro",ObjectToDecimalConverter.TryConvertToDecimal(valorFevereiro.Sum(x => x.Valor)) / (valorFevereiro.Count().Equals(0) ? decimal.One:ObjectToDecimalConverter.TryConvertToDecimal(valorFevereiro.Count()))));
                MediaDiarias.Adicionar(new DescricaoValor("Março",ObjectToDecimalConverter.TryConvertToDecimal(valorMarco.Sum(x => x.Valor)) / (valorMarco.Count().Equals(0) ? decimal.One:ObjectToDecimalConverter.TryConvertToDecimal(valorMarco.Count()))));
                MediaDiarias.Adicionar(new DescricaoValor("Abril",ObjectToDecimalConverter.TryConvertToDecimal(valorAbril.Sum(x => x.Valor)) / (valorAbril.Count().Equals(0) ? decimal.One:ObjectToDecimalConverter.TryConvertToDecimal(valorAbril.Count()))));
                MediaDiarias.Adicionar(new DescricaoValor("Maio",ObjectToDecimalConverter.TryConvertToDecimal(valorMaio.Sum(x => x.Valor)) / (valorMaio.Count().Equals(0) ? decimal.One:ObjectToDecimalConverter.TryConvertToDecimal(valorMaio.Count()))));
                MediaDiarias.Adicionar(new DescricaoValor("Junho",ObjectToDecimalConverter.TryConvertToDecimal(valorJunho.Sum(x => x.Valor)) / (valorJunho.Count().Equals(0) ? decimal.One:ObjectToDecimalConverter.TryConvertToDecimal(valorJunho.Count()))));
                MediaDiarias.Adicionar(new DescricaoValor("Julho",ObjectToDecimalConverter.TryConvertToDecimal(valorJulho.Sum(x => x.Valor)) / (valorJulho.Count().Equals(0) ? decimal.One:ObjectToDecimalConverter.TryConvertToDecimal(valorJulho.Count()))));
                MediaDiarias.Adicionar(new DescricaoValor("Agosto",ObjectToDecimalConverter.TryConvertToDecimal(valorAgosto.Sum(x => x.Valor)) / (valorAgosto.Count().Equals(0) ? decimal.One:ObjectToDecimalConverter.TryConvertToDecimal(valorAgosto.Count()))));
                MediaDiarias.Adicionar(new DescricaoValor("Setembro",ObjectToDecimalConverter.TryConvertToDecimal(valorSetembro.Sum(x => x.Valor)) / (valorSetembro.Count().Equals(0) ? decimal.One:ObjectToDecimalConverter.TryConvertToDecimal(valorSetembro.Count()))));
                MediaDiarias.Adicionar(new DescricaoValor("Outubro",ObjectToDecimalConverter.TryConvertToDecimal(valorOutubro.Sum(x => x.Valor)) / (valorOutubro.Count().Equals(0) ? decimal.One:ObjectToDecimalConverter.TryConvertToDecimal(valorOutubro.Count()))));
                MediaDiarias.Adicionar(new DescricaoValor("Novembro",ObjectToDecimalConverter.TryConvertToDecimal(valorNovembro.Sum(x => x.Valor)) / (valorNovembro.Count().Equals(0) ? decimal.One:ObjectToDecimalConverter.TryConvertToDecimal(valorNovembro.Count()))));
                MediaDiarias.Adicionar(new DescricaoValor("Dezembro",ObjectToDecimalConverter.TryConvertToDecimal(valorDezembro.Sum(x => x.Valor)) / (valorDezembro.Count().Equals(0) ? decimal.One:ObjectToDecimalConverter.TryConvertToDecimal(valorDezembro.Count()))));

                // Shown only when at least one row came back and the form is not loading.
                ImprimirMediaDiariasVisivel = result.Any() && !RelacionamentoClienteFormulario.Carregando;
            });
        }
        /// <summary>
        /// Exposed as properties so the view and the print service use the same tag and title for
        /// the month chart.
        /// </summary>
        public string TagMes => "TagMes";
        public string TituloHospedagensPorMeses => "Hospedagens por meses";
        /// <summary>
        /// The command parameter is passed on unchanged to the print service together with this
        /// chart's tag and title.
        /// </summary>
        private void ImprimirHospedagensMes(object obj)
        {
            DadosSistema.GetImpressaoGraficoService().ImprimirGrafico(obj, TagMes, TituloHospedagensPorMeses);
        } 
        /// <summary>
        /// Set only by SetarPicoMeses; it stays false until a month search returns rows.
        /// </summary>
        public bool ImprimirHospedagensMesVisivel
        {
            get { return GetProperty(() => ImprimirHospedagensMesVisivel); }
            set { SetProperty(() => ImprimirHospedagensMesVisivel, value); }
        }
        public string TagDiasSemana => "TagDiasSemana";
        public string TituloHospedagensDiasSemana => "Taxa de ocupação";
        /// <summary>
        /// Prints the occupancy chart using the "Taxa de ocupação" title and its tag, passing the
        /// command parameter through unchanged.
        /// </summary>
        private void ImprimirHospedagensDiasSemana(object obj)
        {
            DadosSistema.GetImpressaoGraficoService().ImprimirGrafico(obj, TagDiasSemana, TituloHospedagensDiasSemana);
        } 
        /// <summary>
        /// Set only by SetarPicoDiasSemana after a result arrives.
        /// </summary>
        public bool ImprimirHospedagensDiasSemanaVisivel
        {
            get { return GetProperty(() => ImprimirHospedagensDiasSemanaVisivel); }
            set { SetProperty(() => ImprimirHospedagensDiasSemanaVisivel, value); }
        }
        public string TagMediaDiarias => "TagMediaDiarias";
        public string TituloMediaDiarias => "Taxa média diária (ADR)";
        /// <summary>
        /// Prints the average daily rate chart with its own tag and title.
        /// </summary>
        private void ImprimirMediaDiarias(object obj)
        {
            DadosSistema.GetImpressaoGraficoService().ImprimirGrafico(obj, TagMediaDiarias, TituloMediaDiarias);
        } 
        /// <summary>
        /// Set only by SetarMediaDiarias after a result arrives.
        /// </summary>
        public bool ImprimirMediaDiariasVisivel
        {
            get { return GetProperty(() => ImprimirMediaDiariasVisivel); }
            set { SetProperty(() => ImprimirMediaDiariasVisivel, value); }
        }
        /// <summary>
        /// Sets the defaults: the occupancy range runs from seven days before now (with the current
        /// time of day) to today at midnight, and both year selectors use the current year. The
        /// start keeps the time of day, but the search cuts it to midnight anyway.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            DataInicialHospedagensDiasSemana = DateTime.Now.AddDays(-7);
            DataFinalHospedagensDiasSemana = DateTime.Now.Date;
            AnoBaseHospedagensMeses = DateTime.Now;
            AnoBaseMediaDiarias = DateTime.Now;

            // Both criterion lists receive the same item instances, and PosicionarNoPrimeiro
            // preselects Check-in (code 1), which is the check-in branch of SetarPicoMeses.
            var itens = new List<CodigoDescricaoDto> {new CodigoDescricaoDto {Codigo = 1, Descricao = "Check-in"}, new CodigoDescricaoDto {Codigo = 2, Descricao = "Check-out"} };
            CriterioPesquisaDiaSemana = new Lista<CodigoDescricaoDto>();
            CriterioPesquisaDiaSemana.Adicionar(itens);
            CriterioPesquisaDiaSemana.PosicionarNoPrimeiro();
            CriterioPesquisaMeses=new Lista<CodigoDescricaoDto>();
            CriterioPesquisaMeses.Adicionar(itens);
            CriterioPesquisaMeses.PosicionarNoPrimeiro();
        }

        /// <summary>
        /// All six commands are created once in the constructor; the setters are public, so
        /// replacing a command detaches its original handler.
        /// </summary>
        public ICommand PesquisarHospedagensDiasSemanaCommand { get; set; }
        public ICommand PesquisarHospedagensMesesCommand { get; set; }
        public ICommand PesquisarMediaDiariasCommand { get; set; }
        public ICommand ImprimirHospedagensDiasSemanaCommand { get; set; }
        public ICommand ImprimirHospedagensMesCommand { get; set; }
        public ICommand ImprimirMediaDiariasCommand { get; set; }
    }
}
