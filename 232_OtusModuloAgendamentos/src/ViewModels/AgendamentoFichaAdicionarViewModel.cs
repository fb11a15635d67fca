/*
 * Form for adding an appointment. OnParametroInformado stores the navigation parameters in fields,
 * and CriarFormulario reads those fields to build a filled-in form, so the parameters must arrive
 * before the form is created. Gravar asks the service for the user's overlapping appointments and
 * asks the user to confirm before saving. The recurrence command turns the form into a DTO, opens
 * the recurrence form, and passes it a callback that closes this form.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Agendamentos;
using MelriRa.Application.Main.Dto.Cadastros.Animais;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;

namespace Otus.Modulo.Agendamentos.ViewModels
{
    public class AgendamentoFichaAdicionarViewModel :
        FichaBaseAdicionar<AgendamentoDto, AgendamentoViewModel, IAgendamentoModuleService>
    {
        private PessoaDto _pessoaDto;
        private DateTime _dataInicial;
        private AnimalDto _animalDto;
        private string _observacao;
        private string _assunto;

        public AgendamentoFichaAdicionarViewModel(IWService service) : base(service)
        {
            // The command can run only when a form exists and is valid, so invalid data never
            // reaches the recurrence form.
            RecorrenciaCommand = new DelegateCommand(AbrirRecorrencia, PodeAbrirRecorrencia);
        }

        private bool PodeAbrirRecorrencia()
        {
            return Formulario.IsNotNull() && Formulario.Valido;
        }

        private void AbrirRecorrencia()
        {
            try
            {
                var dto = ((IFormularioEntity)Formulario).ToDto<AgendamentoDto>();

                var parameters = new NavigationParameters();
                parameters.Add("Dto", dto);
                // The recurrence form calls this action to close this form once it has finished
                // with the data.
                parameters.Add("FecharOrigem", new Action(FecharAposRecorrencia));

                Navegar("RecorrenciaFichaView", navigationResult => { }, parameters);
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
        }

        private void FecharAposRecorrencia()
        {
            // Confirmation is turned off first so FecharView closes the form without asking.
            DisableConfirmOnClose();
            FecharView();
        }

        public ICommand RecorrenciaCommand { get; set; }

        protected override Task Gravar()
        {
            var dtoAtualizado = ((IFormularioEntity)Formulario).ToDto<AgendamentoDto>();

            // The service returns the user's appointments that fall between the new start and end
            // times.
            var agendamentoConcorrente =
                DadosSistema.GetService()
                    .Canal((IAgendamentoModuleService service) => service.PossuiAgendamentoDoUsuarioNoPeriodo(dtoAtualizado.UsuarioReferencia, dtoAtualizado.DataHoraInicial,dtoAtualizado.DataHoraFinal));

            // With no conflicts the save goes ahead without asking.
            if (!agendamentoConcorrente.Any())
                return base.Gravar();

            // Each conflict becomes one line, for example "Consulta <start> até <end>", and all
            // the lines are listed in the question.
            var listas =
                agendamentoConcorrente.Select(
                    x =>
                        string.Format("{0} {1} até {2}\n", x.Assunto, HelperTime.FormatarHora(x.DataHoraInicial),
                            HelperTime.FormatarHora(x.DataHoraFinal)));

            if (
                DialogoFactory.MostrarDialogoSimNao(
                    string.Format("Horário sobrepõe outro agendamento:\n{0}Continuar?",
                        HelperString.LinhasParaTexto(listas.ToArray()))) != MessageBoxResult.Yes)
            {
                // Any answer other than Yes returns a task that does nothing, so nothing is saved.
                return Task.Factory.StartNew(() => { });
            }

            return base.Gravar();
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            _pessoaDto = navigationParameters["PessoaDto"] as PessoaDto;
            _animalDto = navigationParameters["AnimalDto"] as AnimalDto;
            // If the start time is missing or is not a DateTime, the current time is used.
            _dataInicial = navigationParameters["DataHoraInicial"] as DateTime? ?? DateTime.Now;
            _observacao = navigationParameters["Observacao"] as string;
            _assunto = navigationParameters["Assunto"] as string;

            // The base class reads an AgendamentoViewModel parameter, so a new empty one is added
            // when the caller sent none.
            if (navigationParameters["AgendamentoViewModel"] == null)
            {
                navigationParameters.Add("AgendamentoViewModel", new AgendamentoViewModel());
            }

            base.OnParametroInformado(sender, navigationParameters);
        }

        protected override void CriarFormulario()
        {
            // A person is needed to fill in the form; without one the base class builds its
            // default form.
            if (_pessoaDto.IsNotNull())
            {
                Titulo = "Agendamento";

                // With a start of 14:00 the form ends at 15:00 and sends a notification 10 minutes
                // before. A missing animal leaves empty name and reference strings.
                Formulario = (new AgendamentoFormulario(new AgendamentoDto
                {
                    PessoaNome = _pessoaDto.Nome,
                    PessoaReferencia = _pessoaDto.Id,
                    Telefone = _pessoaDto.TelefoneToText,
                    AnimalNome = _animalDto?.Nome ?? string.Empty,
                    AnimalReferencia = _animalDto?.Id ?? string.Empty,
                    DataHoraInicial = _dataInicial,
                    DataHoraFinal = _dataInicial.AddHours(1),
                    Observacao = _observacao.ToStringEmptyWhenNull(), 
                    Assunto = _assunto.ToStringEmptyWhenNull(),
                    Notificar = true,
                    MinutosParaNotificar = 10,
                }));
            }
            else
            {
                base.CriarFormulario();
            } 
        }
    }
}
