/*
 * Edits the interruptions (pause periods) of a production programming DTO. ProjectedAsViewModel
 * copies the DTO's interruptions into a working list. Two commands then add an entry built from
 * three input fields or remove a selected one, and AlterouInterrupcaoEvent is raised after each
 * change. AtualizarDto writes the list back into the DTO. ObterInterrupcoes totals their
 * durations, and AtualizarDados pulls the computed end and durations from the programming view
 * model for display. Interrupcoes stays null until ProjectedAsViewModel assigns it, and only
 * ObterInterrupcoes checks for that.
 */
using System;
using System.Linq;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Industrias.Programacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Helpers;
using Otus.Infraestrutura.ViewModels;


namespace Otus.Modulo.ProgramacoesIndustria.ViewModels
{
    public class InterrupcaoViewModel : ViewModelDtoBase<ProgramacaoIndustriaDto>
    {
        /// <summary>
        /// Raised after an add, after a remove and at projection, so that subscribers can recompute
        /// values that depend on the interruptions.
        /// </summary>
        public event EventHandler AlterouInterrupcaoEvent;

        public InterrupcaoViewModel(ProgramacaoIndustriaDto dto) : base(dto)
        {
            AdicionarInterrupcaoCommand = new DelegateCommand(Adicionar, PodeAdicionar);
            RemoverInterrupcaoCommand = new DelegateCommand<Object>(Remover, PodeRemover);
        }

        /// <summary>
        /// After the entry is added, the inputs are reset to now and an empty reason. The empty
        /// Motivo makes PodeAdicionar false until the user types a new reason.
        /// </summary>
        private void Adicionar()
        {
            var interrupcao = new InterrupcaoDto
            {
                DataHoraInicial = DataHoraInicial,
                DataHoraFinal = DataHoraFinal,
                Motivo = Motivo
            };
            Interrupcoes.Adicionar(interrupcao);

            DataHoraInicial = DateTime.Now;
            DataHoraFinal = DateTime.Now;
            Motivo = string.Empty;

            OnAlterouInterrupcaoEvent();
        }

            /// <summary>
            /// Accepts an entry only when all three hold: its start is strictly after the
            /// programming start, its end is strictly after its own start, and the reason is not
            /// empty. Example: if the programming starts at 08:00, then 08:00–09:00 is rejected and
            /// 08:30–09:00 with a reason is accepted.
            /// </summary>
            private bool PodeAdicionar()
        {
             return DataHoraInicial > Dto.DataHoraInicial && DataHoraFinal > DataHoraInicial &&
                    !string.IsNullOrEmpty(Motivo);
        }

        /// <summary>
        /// The cast succeeds because PodeRemover only enables the command for InterrupcaoDto
        /// arguments.
        /// </summary>
        private void Remover(object obj)
        {
            Interrupcoes.Remover(obj as InterrupcaoDto);
            OnAlterouInterrupcaoEvent();
        }

        private bool PodeRemover(object arg)
        {
            return arg is InterrupcaoDto;
        }

        /// <summary>
        /// Working copy of the interruptions. It becomes the DTO's list only when AtualizarDto
        /// runs.
        /// </summary>
        public Lista<InterrupcaoDto> Interrupcoes { get; set; }
        public DateTime DataHoraInicial
        {
            get { return GetProperty(() => DataHoraInicial); }
            set { SetProperty(() => DataHoraInicial, value); }
        }

        public DateTime DataHoraFinal
        {
            get { return GetProperty(() => DataHoraFinal); }
            set { SetProperty(() => DataHoraFinal, value); }
        }

        public string Motivo
        {
            get { return GetProperty(() => Motivo); }
            set { SetProperty(() => Motivo, value); }
        }

        /// <summary>
        /// This property and the two duration strings below are filled only by AtualizarDados, for
        /// display on the interruptions tab.
        /// </summary>
        public DateTime DataHoraFinalProgramacao
        {
            get { return GetProperty(() => DataHoraFinalProgramacao); }
            set { SetProperty(() => DataHoraFinalProgramacao, value); }
        }

        public String Duracao
        {
            get { return GetProperty(() => Duracao); }
            set { SetProperty(() => Duracao, value); }
        }

        public String DuracaoInterrupcoes
        {
            get { return GetProperty(() => DuracaoInterrupcoes); }
            set { SetProperty(() => DuracaoInterrupcoes, value); }
        }



        public void AtualizarDados(ProgramacaoIndustriaViewModel programacaoIndustriaViewModel)
        {
            DataHoraFinalProgramacao = programacaoIndustriaViewModel.DataHoraFinal;
            Duracao = programacaoIndustriaViewModel.Duracao;
            DuracaoInterrupcoes = programacaoIndustriaViewModel.DuracaoInterrupcoes;
        }




        /// <summary>
        /// Sums DataHoraFinal minus DataHoraInicial over all items, starting from zero. Example:
        /// 08:30–09:00 and 10:00–10:15 give 45 minutes. A null or empty list returns TimeSpan.Zero.
        /// </summary>
        public TimeSpan ObterInterrupcoes()
        {
            var tempoTotalInterrupcao = TimeSpan.Zero;
            if (Interrupcoes.IsNull() || Interrupcoes.Numero == 0)
            {
                return tempoTotalInterrupcao;
            }

            return Interrupcoes.Itens.Select(interrupcaoDto => interrupcaoDto.DataHoraFinal - interrupcaoDto.DataHoraInicial).Aggregate(tempoTotalInterrupcao, (current, tempoInterrupcao) => current + tempoInterrupcao);
        }





        /// <summary>
        /// Rebuilds the working list from the DTO and clears the inputs. It then raises the event
        /// so that listeners calculate with the initial interruptions.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            Interrupcoes = new Lista<InterrupcaoDto>();
            Interrupcoes.Adicionar(Dto.Interrupcoes);
            DataHoraInicial = DateTime.Now;
            DataHoraFinal = DateTime.Now;
            Motivo = string.Empty;
            OnAlterouInterrupcaoEvent();
        }

        /// <summary>
        /// A dto that is not a ProgramacaoIndustriaDto is left untouched. Otherwise the
        /// interruptions are assigned before the base update runs.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var programacaoIndustriaDto = dto as ProgramacaoIndustriaDto;
            if (programacaoIndustriaDto.IsNull())
            {
                return;
            }

            programacaoIndustriaDto.Interrupcoes = Interrupcoes.Itens;
            base.AtualizarDto(ref programacaoIndustriaDto);
        }
        //COMANDOS
        public ICommand AdicionarInterrupcaoCommand { get; set; }
        public ICommand RemoverInterrupcaoCommand { get; set; }

         /// <summary>
         /// The handler is copied to a local so a subscriber removed between the check and the call
         /// cannot cause a null invocation.
         /// </summary>
         protected virtual void OnAlterouInterrupcaoEvent()
        {
            var handler = AlterouInterrupcaoEvent;
            handler?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The working list is disposed before the base class.
        /// </summary>
        public override void Dispose()
        {
            Interrupcoes.Dispose();
            base.Dispose();
        }
    }
}
