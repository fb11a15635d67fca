/*
 * A view model for one generated occurrence of a recurring appointment. It mirrors an
 * AgendamentoDto's dates, subject and notes as bindable properties and writes each change back
 * into that DTO. Moving the start date carries the end date along by a fixed duration and
 * recomputes the notification time. User edits to the start date raise DataInicialAlteradaEvent,
 * while changes made during construction or through DeslocarEm do not.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Agendamentos;
using System;
using System.Linq.Expressions;

namespace Otus.Infraestrutura.ViewModels.Recorrencia
{
    public class RecorrenciaCriadaViewModel : BindableBase
    {
        /// <summary>
        /// While true, start-date changes still update the DTO and end date but do not raise
        /// DataInicialAlteradaEvent.
        /// </summary>
        bool _silenciarEvento;
        public RecorrenciaCriadaViewModel(AgendamentoDto dto, Action<object> removerAgendamento)
        {
            AgendamentoDto = dto;
            // The cast truncates partial minutes, so a 90.5-minute appointment keeps a duration of
            // 90 and later end dates are start + 90.
            DuracaoMinutos = (Int32)(dto.DataHoraFinal - dto.DataHoraInicial).TotalMinutes;

            _silenciarEvento = true;

            // Unless the start equals default(DateTime), which SetProperty does not count as a
            // change, this runs AlterouDataInicial, which sets DataFinal to start + DuracaoMinutos
            // and writes that back to dto.DataHoraFinal before the next line reads it.
            DataInicial = dto.DataHoraInicial;
            DataFinal = dto.DataHoraFinal;
            Assunto = dto.Assunto;
            Observacao = dto.Observacao;

            _silenciarEvento = false;

            RemoverCommand = new DelegateCommand<object>(removerAgendamento);
        }

        public AgendamentoDto AgendamentoDto
        {
            get { return GetProperty(() => AgendamentoDto); }
            set { SetProperty(() => AgendamentoDto, value); }
        }

        public Int32 Ordem
        {
            get { return GetProperty(() => Ordem); }
            // SetProperty runs the callback only when the value changes, which keeps the label in
            // step. For example, Ordem 3 with Total 10 shows "3 de 10".
            set { SetProperty(() => Ordem, value, () => RaisePropertyChanged(() => PosicaoToText)); }
        }

        public Int32 Total
        {
            get { return GetProperty(() => Total); }
            set { SetProperty(() => Total, value, () => RaisePropertyChanged(() => PosicaoToText)); }
        }

        public String PosicaoToText => $"{Ordem} de {Total}";

        public Boolean EhBase
        {
            get { return GetProperty(() => EhBase); }
            set { SetProperty(() => EhBase, value, () => RaisePropertyChanged(() => PodeEditar)); }
        }

        public Boolean PodeEditar => !EhBase;

        /// <summary>
        /// This is a plain property with no change notification, fixed at construction unless set
        /// from outside. AlterouDataInicial reads it to derive the end date.
        /// </summary>
        public Int32 DuracaoMinutos
        {
            get;
            set;
        }

        public Boolean PossuiSobreposicao
        {
            get { return GetProperty(() => PossuiSobreposicao); }
            set { SetProperty(() => PossuiSobreposicao, value); }
        }

        public DateTime DataInicial
        {
            get { return GetProperty(() => DataInicial); }
            set
            {
                // The old value is captured before SetProperty overwrites it, so the event can
                // report both the old and the new start.
                var anterior = DataInicial;
                SetProperty(() => DataInicial, value, () => AlterouDataInicial(anterior));
            }
        }

        public DateTime DataFinal
        {
            get { return GetProperty(() => DataFinal); }
            set { SetProperty(() => DataFinal, value, () => AgendamentoDto.DataHoraFinal = DataFinal); }
        }

        public String Assunto
        {
            get { return GetProperty(() => Assunto); }
            set { SetProperty(() => Assunto, value, () => AgendamentoDto.Assunto = Assunto); }
        }

        public String Observacao
        {
            get { return GetProperty(() => Observacao); }
            set { SetProperty(() => Observacao, value, () => AgendamentoDto.Observacao = Observacao); }
        }

        /// <summary>
        /// This shifts the start without raising the event. The end date and notification time
        /// still follow, so shifting by one day moves the whole occurrence by one day.
        /// </summary>
        public void DeslocarEm(TimeSpan deslocamento)
        {
            _silenciarEvento = true;
            DataInicial = DataInicial.Add(deslocamento);
            _silenciarEvento = false;
        }

        void AlterouDataInicial(DateTime anterior)
        {
            AgendamentoDto.DataHoraInicial = DataInicial;
            // The notification time is the start minus the lead time. For example, a start of
            // 10:00 with 15 minutes gives 09:45.
            AgendamentoDto.DataHoraNotificar = DataInicial.AddMinutes(AgendamentoDto.MinutosParaNotificar * -1);
            DataFinal = DataInicial.AddMinutes(DuracaoMinutos);
            if (_silenciarEvento) return;

            DataInicialAlteradaEvent?.Invoke(this, new DataInicialAlteradaEventArgs(anterior, DataInicial));
        }

        public event EventHandler<DataInicialAlteradaEventArgs> DataInicialAlteradaEvent;


        /// <summary>
        /// The command passes its parameter to the removal delegate given in the constructor.
        /// </summary>
        public System.Windows.Input.ICommand RemoverCommand { get; set; }
    }
}
