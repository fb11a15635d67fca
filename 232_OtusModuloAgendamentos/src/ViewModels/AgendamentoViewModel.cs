/*
 * Edit model for one appointment (agendamento), backed by an AgendamentoDto. ProjectedAsViewModel
 * copies the DTO into bindable properties and builds the label and status lists and the tooltip.
 * The pet, person and user selection commands fill each name and its reference together.
 * AtualizarDto writes the edited values back and derives the notification time. Each name setter
 * clears its matching reference, so when both are assigned the name must be set first.
 */
using DevExpress.XtraScheduler;
using MelriRa.Application.Main.Dto.Auxiliares.Agendamentos;
using MelriRa.Application.Main.Dto.Cadastros.Animais;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.Usuarios;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Parametros;
using MelriRa.Application.Main.Dto.Permissoes;
using MelriRa.Distributed.Wcf.Main.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Parametros;
using MelriRa.Distributed.Wcf.Main.Permissoes;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Agendamentos;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.Parametros;
using Otus.Infraestrutura.Cargas;
using Otus.Infraestrutura.Commands;
using Otus.Infraestrutura.Cony.Constant;
using Otus.Infraestrutura.Cony.Models;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using System;
using System.Linq.Expressions;
using System.Windows.Input;

namespace Otus.Modulo.Agendamentos.ViewModels
{
	public class AgendamentoViewModel : ViewModelDtoBase<AgendamentoDto>, IViewModelPrincipal
	{
        public AgendamentoViewModel()
        {
        }

        public AgendamentoViewModel(AgendamentoDto dto)
            : base(dto)
        {
        }

        /// <summary>
        /// Every assignment, including the one in ProjectedAsViewModel, passes ValidarDatas as the
        /// change callback.
        /// </summary>
        public DateTime DataInicial
        {
            get => GetProperty(() => DataInicial);
            set => SetProperty(() => DataInicial, value, ValidarDatas);
        }

        public DateTime DataFinal
        {
            get => GetProperty(() => DataFinal);
            set => SetProperty(() => DataFinal, value, ValidarDatas);
        }

        /// <summary>
        /// Only the calendar dates are compared, not the times: 10/05 23:00 to 10/05 08:00 passes,
        /// while 11/05 to 10/05 sets Valido to false. This method only ever assigns false.
        /// </summary>
        public void ValidarDatas()
        {
            var dataInicial = DataInicial.Date;
            var dataFinal = DataFinal.Date;

            if (dataInicial > dataFinal)
            {
                Valido = false;
            }
        }

        public bool IsPet => DadosSistema.IsPet;
		
		/// <summary>
		/// Builds a new selection parameter on every read, opening AnimalListaView and passing the
		/// current AnimalReferencia under the key InformacaoPesquisa.
		/// </summary>
		public virtual ISelecaoCommandParameter AnimalCommandParameter
		{
			get
			{
                var comando = new SelecaoCommandParameter<AnimalDto>("AnimalListaView", (animal) =>
				{
					// AnimalNome goes before AnimalReferencia because the AnimalNome change
					// callback clears the reference.
					AnimalNome = animal.Nome;
					AnimalReferencia = animal.Id;
					// The owner's data fills person name, reference and phone only where they are
					// empty, so a person already chosen is kept. PessoaNome is set before
					// PessoaReferencia is tested, so a name filled here lets its cleared reference
					// be filled too.
					PessoaNome = HelperString.IsNullOrEmpty(PessoaNome) ? animal.Proprietario.Nome : PessoaNome;
					PessoaReferencia = HelperString.IsNullOrEmpty(PessoaReferencia) ? animal.Proprietario.Id : PessoaReferencia;
					// If the owner has no WhatsApp phone, the null-conditional gives null when
					// Telefone was empty.
					Telefone = HelperString.IsNullOrEmpty(Telefone) ? animal.Proprietario.TelefoneWhatsApp?.ToText : Telefone;
				}, true);

				comando.AdicionarParametro("InformacaoPesquisa", AnimalReferencia);

				return comando;
			}			
		}

		public string AnimalReferencia
		{
			get { return GetProperty(() => AnimalReferencia); }
			set { SetProperty(() => AnimalReferencia, value); }
		}

		public string AnimalNome
		{
			get { return GetProperty(() => AnimalNome); }
			set
			{
				SetProperty(() => AnimalNome, value, () =>
				{
					AnimalReferencia = string.Empty;
				});
			}
		}

		public virtual ISelecaoCommandParameter PessoaCommandParameter
		{
			get { return new SelecaoCommandParameter<PessoaDto>("PessoaListaView", SelecionouPessoa, true); }
		}

		/// <summary>
		/// A new command is created on each read. Its argument is the navigation command used to
		/// open the selection view.
		/// </summary>
		public ICommand PesquisarPessoaCommand => new DevExpress.Mvvm.DelegateCommand<ICommand>(PesquisarPessoa);

		private async void PesquisarPessoa(ICommand navegarCommand)
		{
			// Searches all person types by the typed PessoaNome. SelecionouPessoa receives the
			// chosen person. When a selection view is needed, the search hands the selection
			// parameter to navegarCommand.
			await PesquisaPessoa.ExecutarAsync(PessoaNome, TipoPessoaCadastro.Todos, SelecionouPessoa, (ISelecaoCommandParameter parametro) => { navegarCommand.Execute(parametro); });
		}

		/// <summary>
		/// Shared by PessoaCommandParameter and PesquisarPessoa. The name is assigned before the
		/// reference because the PessoaNome change callback clears PessoaReferencia.
		/// </summary>
		private void SelecionouPessoa(PessoaDto pessoa)
		{
			PessoaNome = pessoa.Nome;
			// When the main phone is the TelefoneDtoNull object, the WhatsApp number is used
			// instead.
			Telefone = pessoa.TelefonePrincipal is TelefoneDtoNull ? pessoa.TelefoneWhatsApp.Numero : pessoa.TelefoneToText;
			PessoaReferencia = pessoa.Id;
		}

		public string PessoaReferencia
		{
			get { return GetProperty(() => PessoaReferencia); }
			set { SetProperty(() => PessoaReferencia, value); }
		}

		/// <summary>
		/// Typing a name by hand empties PessoaReferencia, so the name and the reference cannot
		/// point to different people. The same applies to AnimalNome and UsuarioNome.
		/// </summary>
		public string PessoaNome
		{
			get { return GetProperty(() => PessoaNome); }
			set
			{
				SetProperty(() => PessoaNome, value, () =>
				{
					PessoaReferencia = string.Empty;
				});
			}
		}

		/// <summary>
		/// A new parameter is built on each read. It opens UsuarioListaView and sets the user name
		/// before the reference, which that name's callback clears.
		/// </summary>
		public virtual ISelecaoCommandParameter UsuarioCommandParameter
		{
			get
			{
				return new SelecaoCommandParameter<UsuarioDto>("UsuarioListaView", (usuario) =>
				{
					UsuarioNome = usuario.Nome;
					UsuarioReferencia = usuario.Id;
				}, true);
			}
		}

		public string UsuarioReferencia
		{
			get { return GetProperty(() => UsuarioReferencia); }
			set { SetProperty(() => UsuarioReferencia, value); }
		}

		public string UsuarioNome
		{
			get { return GetProperty(() => UsuarioNome); }
			set
			{
				SetProperty(() => UsuarioNome, value, ()=> 
				{
					UsuarioReferencia = string.Empty;
				});
			}			
		}

		public string Telefone
		{
			get { return GetProperty(() => Telefone); }
			set { SetProperty(() => Telefone, value); }
		}

		public string Assunto
		{
			get { return GetProperty(() => Assunto); }
			set { SetProperty(() => Assunto, value); }
		}

		public string Observacao
		{
			get { return GetProperty(() => Observacao); }
			set { SetProperty(() => Observacao, value); }
		}

		public string ToolTip
		{
			get { return GetProperty(() => ToolTip); }
			set { SetProperty(() => ToolTip, value); }
		}

		public bool Notificar
		{
			get { return GetProperty(() => Notificar); }
			set { SetProperty(() => Notificar, value); }
		}

		public int MinutosParaNotificar
		{
			get { return GetProperty(() => MinutosParaNotificar); }
			set { SetProperty(() => MinutosParaNotificar, value); }
		}

        /// <summary>
        /// These plain auto-properties do not go through GetProperty/SetProperty.
        /// ProjectedAsViewModel gives HasReminder false and Type Normal. RecurrenceInfo and
        /// ReminderInfo are not assigned in this class.
        /// </summary>
        public object Id { get; set; }

        public string MovimentacaoReferencia { get; set; }

        public Lista<Rotulo> Label { get; set; }

        public Lista<Situacao> Status { get; set; }

        public string RecurrenceInfo { get; set; }

        public string ReminderInfo { get; set; }

        public bool HasReminder { get; set; }

		public AppointmentType Type { get; set; }

		public bool PodeAlterarUsuario => DadosSistema.PodeAlterarUsuarioAgendamento;

		public long DavOsGerado
		{
			get { return GetProperty(() => DavOsGerado); }
			set { SetProperty(() => DavOsGerado, value); }
		}

        // Agendamentos em série

        public string SerieReferencia
        {
            get { return GetProperty(() => SerieReferencia); }
            set { SetProperty(() => SerieReferencia, value); }
        }

        public int SeriePosicao
        {
            get { return GetProperty(() => SeriePosicao); }
            set { SetProperty(() => SeriePosicao, value); }
        }

        public int SerieTotal
        {
            get { return GetProperty(() => SerieTotal); }
            set { SetProperty(() => SerieTotal, value); }
        }

        /// <summary>
        /// A SerieTotal of zero or less means the appointment is not part of a series.
        /// </summary>
        public bool PossuiSerie => SerieTotal > 0;

        public string PosicaoNaSerieToText
        {
            get
            {
                if (!PossuiSerie)
                    return string.Empty;

                // For SeriePosicao 2 and SerieTotal 5 this yields "Agendamento 2 de 5 da série".
                return $"Agendamento {SeriePosicao} de {SerieTotal} da série";
            }
        }

		public override void ProjectedAsViewModel()
		{
			// The series fields are copied before the tooltip is built, because PossuiSerie reads
			// SerieTotal.
			Id = Dto.Id;
            SerieReferencia = Dto.SerieReferencia;
            SeriePosicao = Dto.SeriePosicao;
            SerieTotal = Dto.SerieTotal;
			DataInicial = Dto.DataHoraInicial;
			DataFinal = Dto.DataHoraFinal;
			PessoaNome = Dto.PessoaNome;
			PessoaReferencia = Dto.PessoaReferencia;
			// AnimalNome is assigned before AnimalReferencia, because its callback would empty a
			// reference set earlier. The same holds for the Pessoa and Usuario pairs.
			AnimalNome = Dto.AnimalNome;
			AnimalReferencia = Dto.AnimalReferencia;
			// A transient DTO defaults to the logged-in user from DadosSistema. A stored one keeps
			// its own user.
			UsuarioNome = !Dto.IsTransient() ? Dto.UsuarioNome : DadosSistema.NomeUsuario;
			UsuarioReferencia = !Dto.IsTransient() ? Dto.UsuarioReferencia : DadosSistema.IdUsuario;
			Telefone = Dto.Telefone;
			Assunto = Dto.Assunto;
			Observacao = Dto.Observacao;

			// Each list holds all Rotulo or Situacao items and is positioned on the item whose
			// Codigo equals the DTO code. AtualizarDto later reads ItemSelecionado.Codigo from it.
			Label = new Lista<Rotulo>();
			Label.Adicionar(Rotulo.Itens);
			Label.Posicionar(x => x.Codigo.Equals(Dto.Label));

			Status = new Lista<Situacao>();
			Status.Adicionar(Situacao.Itens);
			Status.Posicionar(x => x.Codigo.Equals(Dto.Status));

			HasReminder = false;
			Type = AppointmentType.Normal;
			MovimentacaoReferencia = Dto.MovimentacaoReferencia;

			var animal = HelperString.IsNullOrEmpty(AnimalNome) ? "" : $"- {AnimalNome}";
            var serie = (PossuiSerie ? $" ({SeriePosicao} de {SerieTotal})" : string.Empty);

            // Times use HH:mm. An empty AnimalNome leaves an empty animal part. A series adds a
            // suffix such as " (2 de 5)".
            ToolTip = $"{DataInicial:HH:mm} - {DataFinal:HH:mm} - {Assunto} - {PessoaNome} {animal} - {UsuarioNome}{serie}";

			Notificar = Dto.Notificar;
			MinutosParaNotificar = Dto.MinutosParaNotificar;
			DavOsGerado = Dto.DavOsGerado;
		}

		public override void AtualizarDto<T>(ref T dto)
		{
			// The cast uses as, so dto is expected to be an AgendamentoDto.
			var agendamentoDto = dto as AgendamentoDto;
			agendamentoDto.DataHoraInicial = DataInicial;
			agendamentoDto.DataHoraFinal = DataFinal;
			agendamentoDto.Assunto = Assunto;
			agendamentoDto.Observacao = Observacao;
			agendamentoDto.PessoaNome = PessoaNome;
			agendamentoDto.PessoaReferencia = PessoaReferencia;
			agendamentoDto.AnimalNome = AnimalNome;
			agendamentoDto.AnimalReferencia = AnimalReferencia;
			agendamentoDto.UsuarioNome = UsuarioNome;
			agendamentoDto.UsuarioReferencia = UsuarioReferencia;
			agendamentoDto.Telefone = Telefone;
			agendamentoDto.Label = Label.ItemSelecionado.Codigo;
			agendamentoDto.Status = Status.ItemSelecionado.Codigo;
			agendamentoDto.MovimentacaoReferencia = MovimentacaoReferencia;
			agendamentoDto.Notificar = Notificar;
			agendamentoDto.MinutosParaNotificar = MinutosParaNotificar;
			// The start time is cut to whole minutes and MinutosParaNotificar is subtracted: a
			// 14:30:45 start with 15 minutes gives 14:15:00.
			agendamentoDto.DataHoraNotificar = new DateTime(DataInicial.Year, DataInicial.Month, DataInicial.Day, DataInicial.Hour, DataInicial.Minute, 0).AddMinutes(MinutosParaNotificar * -1);
			agendamentoDto.DavOsGerado = DavOsGerado;
            agendamentoDto.SerieReferencia = SerieReferencia;
            agendamentoDto.SeriePosicao = SeriePosicao;
            agendamentoDto.SerieTotal = SerieTotal;

			// Called after the fields are written, with the cast reference.
			base.AtualizarDto(ref agendamentoDto);
		}


		/// <summary>
		/// The form is built from Dto, which holds the edited values only after AtualizarDto.
		/// </summary>
		public IFormulario CriarFormulario() => new AgendamentoFormulario(Dto);

        public string ToTituloLista() => "Agendamentos";

        public string ToTituloFicha() => "Agendamento";

        /// <summary>
        /// Both lists can still be null if ProjectedAsViewModel never ran, hence the
        /// null-conditional calls.
        /// </summary>
        public override void Dispose()
		{
			Label?.Dispose();
			Status?.Dispose();
			base.Dispose();
		}
	}
}
