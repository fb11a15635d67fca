/*
 * Drives one production-order stage on screen: it starts and finishes the stage, edits its raw
 * materials and collaborators, and can schedule the next stage with a person. Terminar sets the
 * end time and asks the owner for the next stage. It then looks up a user among that stage's
 * collaborators and fills in the scheduling fields that Agendar later turns into an appointment.
 * The owner's delegates decide whether a stage may start, learn when an end time changes, and
 * print the stage. ProjectedAsViewModel loads the edit state from the DTO, and AtualizarDto writes
 * it back into the parent order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using Otus.Infraestrutura.Commands;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto.Auxiliares.Agendamentos;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.Usuarios;
using MelriRa.Application.Main.Dto.Industrias.OrdensProducao;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.OrdensProducao.ViewModels
{
    public class EtapaProducaoViewModel : ViewModelDtoBase<EtapaOrdemProducaoDto>
    {
        /// <summary>
        /// Called after the end time is set, so the owner can react to a finished stage.
        /// </summary>
        private readonly Action _alterouDataHoraFim;
        private readonly Func<EtapaOrdemProducaoDto, bool> _podeIniciarEtapa;
        /// <summary>
        /// Returns the next stage keyed by a number, or null when there is none; the first entry's
        /// key becomes _numero.
        /// </summary>
        private readonly Func<Dictionary<long, EtapaProducaoViewModel>> _criarAgendamentoProximaEtapa;
        /// <summary>
        /// User matched to the next stage's first collaborator in Terminar; Agendar needs it to
        /// fill the appointment's user fields.
        /// </summary>
        private UsuarioDto _usuario;
        private Dictionary<long, EtapaProducaoViewModel> _proximaEtapa;
        private long _numero;

        public EtapaProducaoViewModel(EtapaOrdemProducaoDto etapaOrdemProducao, Action alterouDataHoraFim, Func<EtapaOrdemProducaoDto, bool> podeIniciarEtapa, Action<EtapaOrdemProducaoDto> imprimirEtapa, Func<Dictionary<long, EtapaProducaoViewModel>> criarAgendamentoProximaEtapa)
            : base(etapaOrdemProducao)
        {
            _alterouDataHoraFim = alterouDataHoraFim;
            _podeIniciarEtapa = podeIniciarEtapa;
            _criarAgendamentoProximaEtapa = criarAgendamentoProximaEtapa;
            IniciarCommand = new DelegateCommand(Iniciar, PodeIniciar);
            TerminarCommand = new DelegateCommand(Terminar, PodeTerminar);
            ImprimirCommand = new DelegateCommand(() => imprimirEtapa(Dto));
            AgendarCommand = new DelegateCommand(Agendar);
        }

        private void Iniciar()
        {
            // The owner's rule can veto the start even when PodeIniciar allowed the command.
            if (_podeIniciarEtapa(Dto) == false)
                return;

            DataHoraInicio = DateTime.Now;
            RaisePropertyChanged(() => Situacao);
            // Raw materials become editable only once the stage is started and not yet concluded
            // in the DTO.
            MateriaPrimaViewModel.PodeEditar = Iniciado && Dto.Concluida == false;
        }

        private bool PodeIniciar()
        {
            // Only a stage with no start time can be started; a cleared or MinValue start counts
            // as not started.
            return Iniciado == false;
        }

        private void Terminar()
        {
            DataHoraFim = DateTime.Now;
            // The owner is told before the next stage is built, so its reaction can affect what
            // _criarAgendamentoProximaEtapa returns.
            _alterouDataHoraFim();
            RaisePropertyChanged(() => Situacao);
            RaisePropertyChanged(() => Terminado);
            // Raised here and again after the person lookup: the first hides or shows the fields
            // for the new end time, the second accounts for PessoaAgendamento possibly being set.
            RaisePropertyChanged(() => CamposAgendamentoVisivel);

            _proximaEtapa = _criarAgendamentoProximaEtapa();

            if (_proximaEtapa.IsNotNull())
            {
                DataAgendamento = DateTime.Now;

                // Takes the reference people of the first collaborators in the first next-stage
                // entry; any null along the chain gives an empty list via ToListEmptyWhenNull.
                var colaboradoresReferencia = _proximaEtapa.FirstOrDefault().Value?.ColaboradoresViewModel?.Colaboradores?.Itens
                    ?.Select(x => x.PessoaReferencia)?.ToListEmptyWhenNull();

                if (colaboradoresReferencia.IsNotNull())
                {
                    // Fetches users for all those people, then keeps the one whose person id
                    // equals the first collaborator's reference; _usuario stays null when none
                    // matches.
                    _usuario = DadosSistema.GetService().Canal<IUsuarioModuleService, Task<IEnumerable<UsuarioDto>>>(service => service.ObterUsuariosPorPessoaReferencia(colaboradoresReferencia)).Result.FirstOrDefault(x => x.Pessoa.Id.Equals(_proximaEtapa.FirstOrDefault().Value.ColaboradoresViewModel.Colaboradores.Itens.FirstOrDefault().PessoaReferencia));
                    _numero = _proximaEtapa.FirstOrDefault().Key;

                    if (_usuario.IsNotNull())
                    {
                        PessoaAgendamento = _usuario.Pessoa;
                    }
                }
                RaisePropertyChanged(() => CamposAgendamentoVisivel);
            }
        }

        public DateTime DataAgendamento
        {
            get => GetProperty(() => DataAgendamento);
            set => SetProperty(() => DataAgendamento, value);
        }

        public PessoaDto PessoaAgendamento
        {
            get => GetProperty(() => PessoaAgendamento);
            // Setting the person refreshes the displayed name; setting it to null yields an empty
            // name.
            set => SetProperty(() => PessoaAgendamento, value, () =>
            {
                NomePessoaAgendamento = ObterNomePessoaAgendamento();
            });
        }

        public string NomePessoaAgendamento
        {
            get => GetProperty(() => NomePessoaAgendamento);
            // Emptying the name clears the person, so typed text and selection stay consistent.
            set => SetProperty(() => NomePessoaAgendamento, value, RemoverPessoaAgendamentoQuandoNomeApagado);
        }

        private string ObterNomePessoaAgendamento()
        {
            // A PessoaDtoNull placeholder is treated like no person and shows an empty name.
            if (PessoaAgendamento.IsNull() == false && PessoaAgendamento.Is<PessoaDtoNull>() == false)
            {
                return PessoaAgendamento.ToText;
            }

            return string.Empty;
        }

        private void RemoverPessoaAgendamentoQuandoNomeApagado()
        {
            // The PessoaAgendamento check stops a loop: clearing the person sets the name to empty
            // again, and this then finds the person already null.
            if (NomePessoaAgendamento.IsNullOrEmpty() && PessoaAgendamento.IsNotNull())
            {
                PessoaAgendamento = null;
            }
        }

        public Visibility CamposAgendamentoVisivel
        {
            get
            {
                // Visible only after the stage has an end time and a person is chosen for the
                // schedule.
                if (Terminado == false || PessoaAgendamento.IsNotNull() == false)
                {
                    return Visibility.Collapsed;
                }

                return Visibility.Visible;
            }
        }

        private void Agendar()
        {
            // Does nothing unless Terminar found a next stage and a user and a person is still
            // selected.
            if (_proximaEtapa.IsNull() || _usuario.IsNull() || PessoaAgendamento.IsNull())
                return;

            // Builds a 30-minute appointment with notification at one minute, e.g. DataAgendamento
            // 14:00 gives 14:00–14:30, with the subject naming the next-stage key.
            var agendamentoDto = new AgendamentoDto
            {
                UsuarioNome = _usuario.Nome,
                UsuarioReferencia = _usuario.Id,

                Assunto = $"Etapa de produção da ordem {_numero}",
                DataHoraInicial = DataAgendamento,
                DataHoraFinal = DataAgendamento.AddMinutes(30d),

                PessoaNome = PessoaAgendamento.Nome,
                PessoaReferencia = PessoaAgendamento.Id,
                Telefone = PessoaAgendamento.TelefoneToText,

                Notificar = true,
                MinutosParaNotificar = 1
            };

            // Sends the appointment through the service channel, then shows the confirmation
            // message.
            DadosSistema.GetService().Canal<IAgendamentoModuleService, Task<AgendamentoDto>>(service => service.AdicionarAsync(agendamentoDto));

            DialogoFactory.MostrarDialogoConfirma("Agendamento criado com sucesso");
        }

        public SelecaoCommandParameter<PessoaDto> PessoaCommandParameter
        {
            get
            {
                // Opens the person list view; the chosen person becomes PessoaAgendamento.
                return new SelecaoCommandParameter<PessoaDto>
                (
                    "PessoaListaView",
                    p =>
                    {
                        PessoaAgendamento = p;
                    }
                );
            }
        }

        public ICommand PesquisarPessoaAgendamentoCommand => new DelegateCommand<ICommand>(PesquisarPessoaAgendamento);

        private async void PesquisarPessoaAgendamento(ICommand navegarCommand)
        {
            // Searches clients by the typed name; a direct match sets the person, otherwise the
            // given parameter is passed to navegarCommand to open a selection view.
            await PesquisaPessoa.ExecutarAsync(NomePessoaAgendamento, TipoPessoaCadastro.Cliente,
                p => PessoaAgendamento = p,
                parametro =>
                {
                    navegarCommand.Execute(parametro);
                });
        }

        private bool PodeTerminar()
        {
            // Ending is allowed only for a started stage that has no end time yet.
            return Terminado == false && Iniciado;
        }

        /// <summary>
        /// The DTO uses DateTime.MinValue for "not set", so both null and MinValue mean not started
        /// or not finished.
        /// </summary>
        public bool Iniciado => DataHoraInicio != null && DataHoraInicio != DateTime.MinValue;
        public bool Terminado => DataHoraFim != null && DataHoraFim != DateTime.MinValue;

        public String Descricao
        {
            get => GetProperty(() => Descricao);
            set => SetProperty(() => Descricao, value);
        }

        public DateTime? DataHoraInicio
        {
            get => GetProperty(() => DataHoraInicio);
            set => SetProperty(() => DataHoraInicio, value, () =>
            {
                RaisePropertyChanged(() => Iniciado);
            });
        }

        public DateTime? DataHoraFim
        {
            get => GetProperty(() => DataHoraFim);
            set => SetProperty(() => DataHoraFim, value, () =>
            {
                RaisePropertyChanged(() => Terminado);
            });
        }

        public ColaboradoresViewModel ColaboradoresViewModel
        {
            get => GetProperty(() => ColaboradoresViewModel);
            set => SetProperty(() => ColaboradoresViewModel, value);
        }

        public string DuracaoPrevista => Dto.DuracaoPrevista;

        public string Situacao
        {
            get
            {
                // Computed from the DTO's Concluida flag and start time, not from the view-model
                // dates, e.g. Concluida false with start MinValue gives "Etapa aguardando início".
                var situacao = Dto.Concluida ? "terminada" : Dto.DataHoraInicio == DateTime.MinValue ? "aguardando início" : "iniciada";
                return $"Etapa {situacao}";
            }
        }

        public MateriaPrimaViewModel MateriaPrimaViewModel
        {
            get => GetProperty(() => MateriaPrimaViewModel);
            set => SetProperty(() => MateriaPrimaViewModel, value);
        }
        public override void ProjectedAsViewModel()
        {
            // Child view models are created before DataHoraInicio is set, and Iniciado, read for
            // the raw-material editability, depends on that date, so the order of these steps
            // matters.
            ColaboradoresViewModel = new ColaboradoresViewModel(Dto.Colaboradores);
            Descricao = Dto.Descricao;
            // MinValue from the DTO becomes null here; AtualizarDto turns null back into MinValue.
            DataHoraInicio = Dto.DataHoraInicio == DateTime.MinValue ? (DateTime?)null : Dto.DataHoraInicio;
            DataHoraFim = Dto.DataHoraFim == DateTime.MinValue ? (DateTime?)null : Dto.DataHoraFim;
            MateriaPrimaViewModel = new MateriaPrimaViewModel(Dto.Itens, Iniciado && Dto.Concluida == false);
            MateriaPrimaViewModel.ProjectedAsViewModel();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Expects the parent OrdemProducaoDto rather than this stage's DTO, and returns
            // silently for anything else.
            var ordem = dto as OrdemProducaoDto;

            if (HelperObject.IsNull(ordem))
                return;

            // Finds this stage inside the order by production-phase reference, then copies dates,
            // raw-material item DTOs and collaborators into it.
            var etapa = ordem.Etapas.FirstOrDefault(x => x.FaseProducaoReferencia.Equals(Dto.FaseProducaoReferencia));
            etapa.DataHoraInicio = DataHoraInicio ?? DateTime.MinValue;
            etapa.DataHoraFim = DataHoraFim ?? DateTime.MinValue;
            etapa.Itens = MateriaPrimaViewModel.Itens.Itens.Select(x => x.ObterDto());
            etapa.Colaboradores = ColaboradoresViewModel.Colaboradores.Itens;

            base.AtualizarDto(ref ordem);
        }

        public override void Dispose()
        {
            // The child view models built in ProjectedAsViewModel are disposed before the base.
            ColaboradoresViewModel.Dispose();
            MateriaPrimaViewModel.Dispose();

            base.Dispose();
        }
        public ICommand IniciarCommand { get; set; }

        public ICommand TerminarCommand { get; set; }

        public ICommand ImprimirCommand { get; set; }

        public ICommand AgendarCommand { get; set; }
    }
}
