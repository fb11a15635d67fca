/*
 * Expands one base appointment (Dto) into a series of copies, using a chosen frequency (daily,
 * weekly, monthly or yearly), an interval, day choices and an end date. CriarAgendamentos picks
 * one of four generators. Each generator walks candidate dates from DataInicio to DataTermino,
 * stops at MaximoAgendamentos, and hands the dates to Emitir, which skips the base date and builds
 * each copy with CriarAgendamentoDto. SetarAgendamentosCriados then merges the copies with the
 * base into one numbered list sorted by start. It also subscribes to each item's start-change
 * event, so moving one item shifts every later item by the same amount. ProjectedAsViewModel has
 * to run before any generation, because it builds the frequency, month and weekday lists that the
 * generators and AtualizarPadroesDaDataInicio read.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Agendamentos;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Models;
using System.Windows.Input;

namespace Otus.Infraestrutura.ViewModels.Recorrencia
{
    public class RecorrenciaViewModel : ViewModelDtoBase<AgendamentoDto>, IViewModelPrincipal
    {
        /// <summary>
        /// Caps the generated copies per run; the base item is not counted. Every generator loop
        /// checks it, and AvisarResultadoDaGeracao warns when the count reaches it.
        /// </summary>
        private const int MaximoAgendamentos = 500;

        /// <summary>
        /// Stays true while a shift is being spread to later items, so start changes raised during
        /// that shift are ignored instead of starting further shifts.
        /// </summary>
        private bool _aplicandoCascata;

        public RecorrenciaViewModel()
        {
        }

        public RecorrenciaViewModel(AgendamentoDto dto) : base(dto)
        {
            CriarAgendamentosCommand = new DelegateCommand(CriarAgendamentos);
        }

        public bool Gerando
        {
            get => GetProperty(() => Gerando);
            set => SetProperty(() => Gerando, value);
        }

        public DateTime HoraInicial
        {
            get => GetProperty(() => HoraInicial);
            set => SetProperty(() => HoraInicial, value);
        }

        public DateTime HoraFinal
        {
            get => GetProperty(() => HoraFinal);
            set => SetProperty(() => HoraFinal, value);
        }

        public DateTime DataInicio
        {
            get => GetProperty(() => DataInicio);
            // Each change to the start date runs AtualizarPadroesDaDataInicio, which resets the
            // month and day defaults for monthly and yearly mode to match the new date.
            set => SetProperty(() => DataInicio, value, AtualizarPadroesDaDataInicio);
        }

        public int IntervaloDia
        {
            get => GetProperty(() => IntervaloDia);
            set => SetProperty(() => IntervaloDia, value);
        }

        public int IntervaloSemanalmente
        {
            get => GetProperty(() => IntervaloSemanalmente);
            set => SetProperty(() => IntervaloSemanalmente, value);
        }

        public int IntervaloMes
        {
            get => GetProperty(() => IntervaloMes);
            set => SetProperty(() => IntervaloMes, value);
        }

        public int DiaDoMes
        {
            get => GetProperty(() => DiaDoMes);
            set => SetProperty(() => DiaDoMes, value);
        }

        public int IntervaloAno
        {
            get => GetProperty(() => IntervaloAno);
            set => SetProperty(() => IntervaloAno, value);
        }

        public Lista<CodigoDescricaoDto> Meses
        {
            get => GetProperty(() => Meses);
            set => SetProperty(() => Meses, value);
        }

        public int IntervaloAnualDia
        {
            get => GetProperty(() => IntervaloAnualDia);
            set => SetProperty(() => IntervaloAnualDia, value);
        }

        public Lista<KeyValuePair<string, RecorrenciaAgendamento>> Frequencias
        {
            get => GetProperty(() => Frequencias);
            set => SetProperty(() => Frequencias, value);
        }

        public DateTime DataTermino
        {
            get => GetProperty(() => DataTermino);
            set => SetProperty(() => DataTermino, value);
        }

        public Lista<RecorrenciaCriadaViewModel> AgendamentosCriados
        {
            get => GetProperty(() => AgendamentosCriados);
            set => SetProperty(() => AgendamentosCriados, value);
        }

        public Lista<DiaSemanaRecorrenciaViewModel> DiasSemana
        {
            get => GetProperty(() => DiasSemana);
            set => SetProperty(() => DiasSemana, value);
        }

        public bool AlterarDataFimSemana
        {
            get => GetProperty(() => AlterarDataFimSemana);
            set => SetProperty(() => AlterarDataFimSemana, value);
        }

        /// <summary>
        /// The count includes the base appointment, which is always the first entry added by
        /// SetarAgendamentosCriados.
        /// </summary>
        public string QuantidadeToText => $"{HelperIEnumerable.ToListEmptyWhenNull(AgendamentosCriados.Itens).Count} agendamento(s), contando este que já está sendo incluído";

        public ICommand CriarAgendamentosCommand { get; set; }

        public void CriarAgendamentosDiarios()
        {
            // Zero or negative intervals count as 1; otherwise the date would never advance and
            // only the row cap would end the loop.
            var intervalo = Math.Max(1, IntervaloDia);
            var criados = new List<AgendamentoDto>();

            var ocorrencia = 0;
            var data = DataInicio;
            while (data.Date <= DataTermino.Date && criados.Count < MaximoAgendamentos)
            {
                Emitir(criados, AjustarFimDeSemana(data));
                ocorrencia++;
                // Each date is computed again from DataInicio instead of from the last date, so
                // weekend adjustments never carry into later dates. Example: interval 2 gives
                // start, start+2, start+4 and so on. The loop bound tests the unadjusted date.
                data = DataInicio.AddDays(intervalo * ocorrencia);
            }

            SetarAgendamentosCriados(criados);
        }

        public void CriarAgendamentosSemanalmente()
        {
            var intervalo = Math.Max(1, IntervaloSemanalmente);
            // Only weekdays ticked in DiasSemana count; with none ticked, the weekday of
            // DataInicio is used.
            var diasSelecionados = HelperIEnumerable.ToListEmptyWhenNull(DiasSemana.Itens).Where(x => x.Selecionado).Select(x => x.Dia).ToList();
            if (!diasSelecionados.Any())
            {
                diasSelecionados.Add(DataInicio.DayOfWeek);
            }

            var criados = new List<AgendamentoDto>();
            // Steps back to the day whose order is 1 in the week that contains DataInicio, so each
            // pass of the loop below scans one whole week.
            var semana = DataInicio.AddDays((HelperDateTime.ObterOrdemDiaDaSemana(DataInicio.DayOfWeek) - 1) * -1);
            while (semana.Date <= DataTermino.Date && criados.Count < MaximoAgendamentos)
            {
                for (var dia = 0; dia < 7 && criados.Count < MaximoAgendamentos; dia++)
                {
                    var candidato = semana.AddDays(dia);
                    // Days of the first week before DataInicio, and days of the last week after
                    // DataTermino, are skipped. Weekly dates are emitted without the weekend
                    // shift.
                    if (candidato.Date < DataInicio.Date || candidato.Date > DataTermino.Date)
                    {
                        continue;
                    }

                    if (!diasSelecionados.Contains(candidato.DayOfWeek))
                    {
                        continue;
                    }

                    Emitir(criados, candidato);
                }

                // Jumps whole weeks, so interval 2 visits the first, third, fifth week and so on,
                // counted from the starting week.
                semana = semana.AddDays(7 * intervalo);
            }

            SetarAgendamentosCriados(criados);
        }

        public void CriarAgendamentosMensalmente()
        {
            var intervalo = Math.Max(1, IntervaloMes);
            // DiaDoMes below 1 is treated as day 1.
            var dia = Math.Max(1, DiaDoMes);
            var criados = new List<AgendamentoDto>();

            var ocorrencia = 0;
            var data = HelperDateTime.ObterDataNoDia(DataInicio, dia);
            while (data.Date <= DataTermino.Date && criados.Count < MaximoAgendamentos)
            {
                // The first computed date can fall before the start, for example when starting on
                // the 20th with day 5. That date is skipped, but ocorrencia still advances, so the
                // series continues from the next interval.
                if (data.Date >= DataInicio.Date)
                {
                    Emitir(criados, AjustarFimDeSemana(data));
                }

                ocorrencia++;
                // Months are added to DataInicio each time instead of being chained. This keeps
                // the month-end clamping of AddMonths from shrinking later dates, and
                // ObterDataNoDia then applies the chosen day.
                data = HelperDateTime.ObterDataNoDia(DataInicio.AddMonths(intervalo * ocorrencia), dia);
            }

            SetarAgendamentosCriados(criados);
        }

        public void CriarAgendamentosAnualmente()
        {
            var intervalo = Math.Max(1, IntervaloAno);
            // Month codes run 1 to 12 as built in ProjectedAsViewModel; with no month selected,
            // the month of DataInicio is used.
            var mes = HelperObject.IsNull(Meses.ItemSelecionado) ? DataInicio.Month : Meses.ItemSelecionado.Codigo;
            var dia = Math.Max(1, IntervaloAnualDia);
            var criados = new List<AgendamentoDto>();

            var ano = DataInicio.Year;
            var data = HelperDateTime.ObterDataNoDia(new DateTime(ano, mes, 1), dia);
            // If this year's date is already before the start, the first occurrence moves a whole
            // interval ahead. Example: starting in June with March and interval 2, the first date
            // is in March two years later.
            if (data.Date < DataInicio.Date)
            {
                ano += intervalo;
                data = HelperDateTime.ObterDataNoDia(new DateTime(ano, mes, 1), dia);
            }

            while (data.Date <= DataTermino.Date && criados.Count < MaximoAgendamentos)
            {
                Emitir(criados, AjustarFimDeSemana(data));
                ano += intervalo;
                data = HelperDateTime.ObterDataNoDia(new DateTime(ano, mes, 1), dia);
            }

            SetarAgendamentosCriados(criados);
        }

        /// <summary>
        /// The date comes from the parameters and the hour and minute from HoraInicial/HoraFinal,
        /// with seconds set to zero. All other fields are copied from the base Dto.
        /// </summary>
        public AgendamentoDto CriarAgendamentoDto(DateTime dataInicial, DateTime dataFinal)
        {
            var dados = new AgendamentoDto
            {
                DataHoraInicial = new DateTime(dataInicial.Year, dataInicial.Month, dataInicial.Day, HoraInicial.Hour, HoraInicial.Minute, 0),
                DataHoraFinal = new DateTime(dataFinal.Year, dataFinal.Month, dataFinal.Day, HoraFinal.Hour, HoraFinal.Minute, 0),
                Assunto = Dto.Assunto,
                Observacao = Dto.Observacao,
                PessoaNome = Dto.PessoaNome,
                PessoaReferencia = Dto.PessoaReferencia,
                AnimalNome = Dto.AnimalNome,
                AnimalReferencia = Dto.AnimalReferencia,
                UsuarioNome = Dto.UsuarioNome,
                UsuarioReferencia = Dto.UsuarioReferencia,
                VendedorNome = Dto.VendedorNome,
                Telefone = Dto.Telefone,
                Label = Dto.Label,
                Status = Dto.Status,
                Notificar = Dto.Notificar,
                MinutosParaNotificar = Dto.MinutosParaNotificar,
                DataHoraNotificar = new DateTime(dataInicial.Year, dataInicial.Month, dataInicial.Day, HoraInicial.Hour, HoraInicial.Minute, 0).AddMinutes(Dto.MinutosParaNotificar * -1)
            };

            return dados;
        }

        public HistoricoRecorrenciaDto ObterFrequenciaSelecionada()
        {
            // Starts with a newline so the date range sits on its own line after the rule text.
            var intervaloDatas = $"\nInício em {DataInicio.FormatarData(FormatoData.Padrao)} e término em {DataTermino.FormatarData(FormatoData.Padrao)}.";
            var opcao = Frequencias.ItemSelecionado;

            switch (opcao.Value)
            {
                case RecorrenciaAgendamento.Semanalmente:
                {
                    // Uses the same fallback to the DataInicio weekday as
                    // CriarAgendamentosSemanalmente, so the text matches what was generated.
                    var dias = HelperIEnumerable.ToListEmptyWhenNull(DiasSemana.Itens).Where(x => x.Selecionado).Select(x => x.Descricao).ToArray();
                    var texto = dias.Any() ? string.Join(", ", dias) : DataInicio.DayOfWeek.ObterDescricaoDiaDaSemana();
                    return new HistoricoRecorrenciaDto
                    {
                        NomeUsuario = DadosSistema.NomeUsuario,
                        Descricao = $"A cada {Math.Max(1, IntervaloSemanalmente)} semana(s), em {texto}.{intervaloDatas}"
                    };
                }
                case RecorrenciaAgendamento.Mensalmente:
                    return new HistoricoRecorrenciaDto
                    {
                        NomeUsuario = DadosSistema.NomeUsuario,
                        Descricao = $"A cada {Math.Max(1, IntervaloMes)} mês(es), no dia {Math.Max(1, DiaDoMes)}.{intervaloDatas}"
                    };
                case RecorrenciaAgendamento.Anualmente:
                {
                    var nomeMes = HelperObject.IsNull(Meses.ItemSelecionado) ? DataInicio.Month.ObterDescricaoMes() : Meses.ItemSelecionado.Descricao;
                    return new HistoricoRecorrenciaDto
                    {
                        NomeUsuario = DadosSistema.NomeUsuario,
                        Descricao = $"A cada {Math.Max(1, IntervaloAno)} ano(s), em {nomeMes}, no dia {Math.Max(1, IntervaloAnualDia)}.{intervaloDatas}"
                    };
                }
                default:
                    return new HistoricoRecorrenciaDto
                    {
                        NomeUsuario = DadosSistema.NomeUsuario,
                        Descricao = $"A cada {Math.Max(1, IntervaloDia)} dia(s).{intervaloDatas}"
                    };
            }
        }

        /// <summary>
        /// Order matters here. The lists are built before DataInicio is assigned, so the DataInicio
        /// change callback finds Meses and DiasSemana ready and can select the start month and
        /// weekday.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            Gerando = false;
            AgendamentosCriados = new Lista<RecorrenciaCriadaViewModel>();
            Frequencias = new Lista<KeyValuePair<string, RecorrenciaAgendamento>>();
            Frequencias.Adicionar(new List<KeyValuePair<string, RecorrenciaAgendamento>>
            {
                new(RecorrenciaAgendamento.Todosdias.RetornarDescricao(), RecorrenciaAgendamento.Todosdias),
                new(RecorrenciaAgendamento.Semanalmente.RetornarDescricao(), RecorrenciaAgendamento.Semanalmente),
                new(RecorrenciaAgendamento.Mensalmente.RetornarDescricao(), RecorrenciaAgendamento.Mensalmente),
                new(RecorrenciaAgendamento.Anualmente.RetornarDescricao(), RecorrenciaAgendamento.Anualmente)
            });
            // Daily becomes the initial selection, so both switch statements always have an item
            // to read.
            Frequencias.PosicionarNoPrimeiro();

            // The month name arrays in .NET have thirteen entries, the last one empty, so Take(12)
            // below keeps only real months. Names are title-cased with the current culture.
            var descricoesMes = new CultureInfo("pt-BR").DateTimeFormat.MonthGenitiveNames
                .Select((t, i) => new CodigoDescricaoDto
                {
                    Codigo = i + 1,
                    Descricao = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(t)
                }).ToList();
            Meses = new Lista<CodigoDescricaoDto>();
            Meses.Adicionar(descricoesMes.Take(12));

            DiasSemana = new Lista<DiaSemanaRecorrenciaViewModel>();
            DiasSemana.Adicionar(new List<DiaSemanaRecorrenciaViewModel>
            {
                new(DayOfWeek.Monday),
                new(DayOfWeek.Tuesday),
                new(DayOfWeek.Wednesday),
                new(DayOfWeek.Thursday),
                new(DayOfWeek.Friday),
                new(DayOfWeek.Saturday),
                new(DayOfWeek.Sunday),
            });

            // All intervals start at 1; DiaDoMes and IntervaloAnualDia are filled by the
            // DataInicio callback instead.
            IntervaloDia = 1;
            IntervaloSemanalmente = 1;
            IntervaloMes = 1;
            IntervaloAno = 1;
            AlterarDataFimSemana = false;
            HoraInicial = Dto.DataHoraInicial;
            HoraFinal = Dto.DataHoraFinal;
            // This assignment triggers AtualizarPadroesDaDataInicio. Because no weekday is ticked
            // yet, it ticks the weekday of the base appointment.
            DataInicio = Dto.DataHoraInicial;
            // By default the series ends one year after the base appointment starts.
            DataTermino = Dto.DataHoraInicial.AddYears(1);
            // Before any generation, the list holds only the base appointment.
            SetarAgendamentosCriados(new List<AgendamentoDto>());
        }

        private void AtualizarPadroesDaDataInicio()
        {
            // Called during property setup before the lists exist, so it does nothing until
            // ProjectedAsViewModel has built them.
            if (HelperObject.IsNull(Meses) || HelperObject.IsNull(DiasSemana)) return;

            // Month and day defaults always follow the new start date, replacing any earlier user
            // choice.
            Meses.Posicionar(x => x.Codigo.Equals(DataInicio.Month));
            IntervaloAnualDia = DataInicio.Day;
            DiaDoMes = DataInicio.Day;

            var dias = HelperIEnumerable.ToListEmptyWhenNull(DiasSemana.Itens);
            // A weekday selection the user already made is kept; the start weekday is ticked only
            // when nothing is ticked.
            if (dias.Any(x => x.Selecionado)) return;

            foreach (var dia in dias)
            {
                dia.Selecionado = dia.Dia == DataInicio.DayOfWeek;
            }
        }

        private void Emitir(List<AgendamentoDto> criados, DateTime data)
        {
            // The base appointment is already in the list, so a generated date on the same
            // calendar day is dropped whatever its time.
            if (data.Date == Dto.DataHoraInicial.Date) return;
            criados.Add(CriarAgendamentoDto(data, data));
        }

        private DateTime AjustarFimDeSemana(DateTime data)
        {
            if (!AlterarDataFimSemana) return data;
            // Saturday moves ahead two days and Sunday one, so both land on Monday; other days are
            // returned as they are.
            if (data.DayOfWeek == DayOfWeek.Saturday) return data.AddDays(2);
            if (data.DayOfWeek == DayOfWeek.Sunday) return data.AddDays(1);
            return data;
        }

        /// <summary>
        /// Rebuilds the whole list each time, so earlier removals and shifts are lost. Items are
        /// sorted by start and numbered from 1, and each one gets the same Total.
        /// </summary>
        private void SetarAgendamentosCriados(IEnumerable<AgendamentoDto> criados)
        {
            var itens = new List<RecorrenciaCriadaViewModel>
            {
                new(Dto, RemoverAgendamento){EhBase = true}
            };

            itens.AddRange(HelperIEnumerable.ToListEmptyWhenNull(criados).Select(x => new RecorrenciaCriadaViewModel(x, RemoverAgendamento)));
            itens = itens.OrderBy(x => x.DataInicial).ToList();

            var lista = new Lista<RecorrenciaCriadaViewModel>();
            for (var index = 0; index < itens.Count; index++)
            {
                itens[index].Ordem = index + 1;
                itens[index].Total = itens.Count;
                // Only items made here are subscribed, so shifting works only for items in the
                // current list.
                itens[index].DataInicialAlteradaEvent += AgendamentoOnDataInicialAlterada;
                lista.Adicionar(itens[index]);
            }

            AgendamentosCriados = lista;
            RaisePropertyChanged(() => QuantidadeToText);
        }

        private void RemoverAgendamento(object agendamento)
        {
            // Non-item arguments and the base appointment are ignored, so the base can never be
            // removed.
            if (agendamento is not RecorrenciaCriadaViewModel item || item.EhBase) return;
            AgendamentosCriados.Remover(item);
            Renumerar();
        }

        /// <summary>
        /// Keeps the current list order and only resets the 1-based Ordem and Total after a
        /// removal, so later shifts still find the right items.
        /// </summary>
        private void Renumerar()
        {
            var itens = HelperIEnumerable.ToListEmptyWhenNull(AgendamentosCriados.Itens);
            for (var index = 0; index < itens.Count; index++)
            {
                itens[index].Ordem = index + 1;
                itens[index].Total = itens.Count;
            }

            RaisePropertyChanged(() => QuantidadeToText);
        }

        private void AgendamentoOnDataInicialAlterada(object sender, DataInicialAlteradaEventArgs e)
        {
            if (_aplicandoCascata) return;

            var alterada = sender as RecorrenciaCriadaViewModel;
            if (HelperObject.IsNull(alterada)) return;

            // Example: if item 3 moves from 10:00 to 10:00 the next day, delta is one day, and
            // every item with Ordem above 3 moves one day. Earlier items stay as they are.
            var delta = e.Nova - e.Anterior;
            if (delta == TimeSpan.Zero) return;

            _aplicandoCascata = true;
            try
            {
                // Items are chosen by Ordem, not by date, and the list is not sorted again after
                // the shift.
                var subsequentes = HelperIEnumerable.ToListEmptyWhenNull(AgendamentosCriados.Itens).Where(x => x.Ordem > alterada.Ordem);
                foreach (var item in subsequentes)
                {
                    item.DeslocarEm(delta);
                }
            }
            finally
            {
                _aplicandoCascata = false;
            }
        }

        private void CriarAgendamentos()
        {
            try
            {
                // Generation runs on the calling thread, between showing and hiding the loader.
                LoaderProcessoService.MostrarLoader("Criando agendamento(s)...");
                Gerando = true;

                var opcao = Frequencias.ItemSelecionado;
                switch (opcao.Value)
                {
                    case RecorrenciaAgendamento.Semanalmente:
                        CriarAgendamentosSemanalmente();
                        break;
                    case RecorrenciaAgendamento.Mensalmente:
                        CriarAgendamentosMensalmente();
                        break;
                    case RecorrenciaAgendamento.Anualmente:
                        CriarAgendamentosAnualmente();
                        break;
                    default:
                        CriarAgendamentosDiarios();
                        break;
                }
            }
            catch (Exception ex)
            {
                // An error is reported and not rethrown, so the loader is still hidden and the
                // result message below still runs on whatever list is current.
                HelperException.ShowLastException(ex);
            }
            finally
            {
                Gerando = false;
                // Hiding is sent through ThreadPrincipal so it runs on the main thread.
                ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);
            }

            AvisarResultadoDaGeracao();
        }

        private void AvisarResultadoDaGeracao()
        {
            // Counts only generated copies; the base item is left out.
            var quantidade = HelperIEnumerable.ToListEmptyWhenNull(AgendamentosCriados.Itens).Count(x => !x.EhBase);
            if (quantidade == 0)
            {
                DialogoFactory.MostrarDialogoConfirma("Nenhum agendamento foi gerado. Verifique a data de término e a frequência informadas.", false);
                return;
            }

            if (quantidade >= MaximoAgendamentos)
            {
                // Reaching the cap means some dates inside the range were not generated.
                DialogoFactory.MostrarDialogoConfirma($"A geração parou em {MaximoAgendamentos} agendamentos. Reduza o período ou aumente o intervalo.", false);
            }
        }

        public IFormulario CriarFormulario()
        {
            // The form is built on the base appointment, not on any generated copy.
            return new RecorrenciaFormulario(Dto);
        }

        public string ToTituloFicha()
        {
            // No title is given for the detail view.
            return string.Empty;
        }

        public string ToTituloLista()
        {
            // No title is given for the list view.
            return string.Empty;
        }
    }
}
