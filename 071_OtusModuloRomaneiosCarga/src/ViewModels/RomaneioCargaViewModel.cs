/*
 * Edits a load manifest. ProjectedAsViewModel copies a RomaneioCargaDto into bindable properties,
 * and AtualizarDto writes them back. Movements picked in a selection view are refreshed through
 * the service on a background thread and passed to the injected callback. They are then added on
 * the main thread as MovimentacaoReferenciadaDto rows, raising AdicionouMovimentacaoEvent, and
 * removing one asks for confirmation and raises RemoveuMovimentacaoEvent. Choosing or clearing the
 * carrier refills the vehicle list, and selecting a vehicle copies its plate and capacities.
 * ProjectedAsViewModel subscribes to the vehicle list's selection event and Dispose unsubscribes
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Constant.Main;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Municipios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Commands;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using ICommand = System.Windows.Input.ICommand;

namespace Otus.Modulo.RomaneiosCarga.ViewModels
{
	public class RomaneioCargaViewModel : ViewModelDtoBase<RomaneioCargaDto>, IViewModelPrincipal
	{
		/// <summary>
		/// Receives each refreshed movement and an action that adds it; AdicionarMovimentacao only
		/// runs if this callback invokes that action, and when the callback is null nothing
		/// selected is added.
		/// </summary>
		private readonly Action<MovimentacaoDto, Action> _isMovimentacaoReferenciadaAnteriormente;

		private readonly IWService
			_service;

		public event EventHandler<MovimentacaoReferenciadaDto> RemoveuMovimentacaoEvent;

		public event EventHandler<MovimentacaoDto> AdicionouMovimentacaoEvent;

		public Lista<VeiculoDto> Veiculos { get; set; } = new Lista<VeiculoDto>();

		/// <summary>
		/// Leaves _service, both commands and the callback null; Veiculos still gets its field
		/// initializer.
		/// </summary>
		public RomaneioCargaViewModel()
		{
		}

		/// <summary>
		/// This constructor creates neither RemoverMovimentacaoCommand nor
		/// DesvincularTransportadoraCommand and leaves the callback null.
		/// </summary>
		public RomaneioCargaViewModel(RomaneioCargaDto dto) : base(dto)
		{
			_service = DadosSistema.GetService();
			Veiculos = new Lista<VeiculoDto>();
		}

		public RomaneioCargaViewModel(RomaneioCargaDto dto, Action<MovimentacaoDto, Action> isMovimentacaoReferenciadaAnteriormente) :
			base(dto)
		{
			_service = DadosSistema.GetService();
			_isMovimentacaoReferenciadaAnteriormente = isMovimentacaoReferenciadaAnteriormente;
			RemoverMovimentacaoCommand = new DelegateCommand<object>(RemoverMovimentacao, PodeRemoverMovimentacao);
			DesvincularTransportadoraCommand = new DelegateCommand(DesvincularTransportadora, PodeDesvincularTransportadora);
		}

		/// <summary>
		/// The 'as' cast yields null for any other type, so the command is enabled only for a
		/// MovimentacaoReferenciadaDto parameter.
		/// </summary>
		private bool PodeRemoverMovimentacao(object arg)
		{
			var movimentacaoReferenciadaDto = arg as MovimentacaoReferenciadaDto;
			return HelperObject.IsNotNull(movimentacaoReferenciadaDto) && HelperObject.Is<MovimentacaoReferenciadaDto>(movimentacaoReferenciadaDto);
		}

		private void RemoverMovimentacao(object obj)
		{
			// Any answer other than Yes leaves the list untouched and raises no event.
			var confirma = DialogoFactory.MostrarDialogoSimNao("Tem certeza que deseja remover a movimentação e os respectivos itens e volumes?");

			if (confirma != MessageBoxResult.Yes)
			{
				return;
			}

			var movimentacaoReferenciadaDto = obj as MovimentacaoReferenciadaDto;

			// Removes the row, then notifies subscribers, then refreshes validation, so handlers
			// see the list already without the row.
			MovimentacoesReferenciadas.Remover(movimentacaoReferenciadaDto);
			OnRemoveuMovimentacaoEvent(movimentacaoReferenciadaDto);
			UpdateView();
		}

		/// <summary>
		/// Re-raising Valid and Pendencies lets the view re-check the rule on
		/// MovimentacoesReferenciadas, which fails when the list is empty.
		/// </summary>
		private void UpdateView()
		{
			RecuperarFoco();
			RaisePropertyChanged(() => Valid);
			RaisePropertyChanged(() => Pendencies);
		}

		/// <summary>
		/// Built anew on every get; opens "MovimentacaoSaidaListaView" and receives the selected
		/// movements.
		/// </summary>
		public ISelecaoCommandParameter MovimentacaoCommandParameter
		{
			get
			{
				return new SelecaoCommandParameter<IEnumerable<MovimentacaoBaseDto>>(
					"MovimentacaoSaidaListaView",
					dtos =>
				{
					LoaderProcessoService.MostrarLoader("Processando...");
					// Service calls run off the UI thread, one movement after another, each
					// awaited before the next; the loader is hidden in finally even when a call
					// throws.
					new Thread(async () =>
					{
						try
						{
							foreach (var dto in dtos)
							{
								// Fetches the current version of each movement; the cast below
								// yields null when the result is not a MovimentacaoDto.
								var movimentacaoBaseDto = await _service.Canal<IMovimentacaoSaidaModuleService, Task<MovimentacaoBaseDto>>(
									service => service.AtualizarDtoAsync(dto));

								var movimentacaoDto = movimentacaoBaseDto as MovimentacaoDto;

								_isMovimentacaoReferenciadaAnteriormente?.Invoke(movimentacaoDto, () =>
								{
									AdicionarMovimentacao(movimentacaoDto);
								});
							}
						}
						finally
						{
							LoaderProcessoService.EsconderLoader();
						}
					}).Start();
				}, true);
			}
		}

		private void AdicionarMovimentacao(MovimentacaoDto movimentacao)
		{
			// Called from the background selection thread, so the bound list is changed on the
			// main thread.
			ThreadPrincipal.Executar(() =>
			{

				// A duplicate is matched by MovimentacaoReferencia equal to the movement Id; it
				// shows a message, is skipped and raises no event.
				if (MovimentacoesReferenciadas.Existe(x => x.MovimentacaoReferencia == movimentacao.Id))
				{
					DialogoFactory.MostrarDialogoConfirma($"Movimentação do tipo {movimentacao.Tipo.ToDescription()}, número {movimentacao.Numero}, já foi adicionada.");
					return;
				}

				// Stores a snapshot of number, type, date, person name, address and total; a
				// missing municipality becomes an empty string.
				MovimentacoesReferenciadas.Adicionar(new MovimentacaoReferenciadaDto()
				{
					Numero = movimentacao.Numero,
					Tipo = movimentacao.Tipo,
					DataHoraEmissao = movimentacao.DataHoraEmissao,
					MovimentacaoReferencia = movimentacao.Id,
					NomePessoa = movimentacao.Pessoa.Nome,
					MunicipioPessoa = movimentacao.Pessoa.EnderecoPrincipal.Municipio?.Nome.ToStringEmptyWhenNull() ?? string.Empty,
					BairroPessoa = movimentacao.Pessoa.EnderecoPrincipal.Bairro.ToStringEmptyWhenNull(),
					Total = movimentacao.Total
				});

				OnAdicionouMovimentacaoEvent(movimentacao);
			});
		}

		[Valid(ErrorMessage = "Não existem movimentações na lista.")]
		public Lista<MovimentacaoReferenciadaDto>
			MovimentacoesReferenciadas {
			get { return GetProperty(() => MovimentacoesReferenciadas); }
			set { SetProperty(() => MovimentacoesReferenciadas, value); }
		}

		public long Numero
		{
			get { return GetProperty(() => Numero); }
			set { SetProperty(() => Numero, value); }
		}

		public DateTime DataInclusao
		{
			get { return GetProperty(() => DataInclusao); }
			set { SetProperty(() => DataInclusao, value); }
		}

		public string Placa
		{
			get { return GetProperty(() => Placa); }
			set { SetProperty(() => Placa, value); }
		}

		public DateTime DataSaida
		{
			get { return GetProperty(() => DataSaida); }
			set { SetProperty(() => DataSaida, value); }
		}

		public DateTime DataChegada
		{
			get { return GetProperty(() => DataChegada); }
			set { SetProperty(() => DataChegada, value); }
		}

		public string Motorista
		{
			get { return GetProperty(() => Motorista); }
			set { SetProperty(() => Motorista, value); }
		}

		public string Observacao
		{
			get { return GetProperty(() => Observacao); }
			set { SetProperty(() => Observacao, value); }
		}

		private bool PodeDesvincularTransportadora()
		{
			return HelperObject.IsExactlyObject<PessoaDto>(Transportadora);
		}

		private void DesvincularTransportadora()
		{
			// Uses the PessoaDtoNull placeholder rather than null, because TrocouTransportadora
			// reads Transportadora.Veiculos right after.
			Transportadora = new PessoaDtoNull();
			TrocouTransportadora();
		}

		public SelecaoCommandParameter<PessoaDto> TransportadoraCommandParameter
		{
			get
			{
				// Opens "PessoaListaView" and passes both SelecionouTransportadora and
				// ValidacaoTransportadora for the chosen person.
				return new SelecaoValidacaoCommandParameter<PessoaDto>(
					"PessoaListaView",
					SelecionouTransportadora,
					ValidacaoTransportadora);
			}
		}

		private ValidateParameterPessoa<PessoaDto> ValidacaoTransportadora
		{
			get
			{
				// A person is accepted only when its Transportadora property is exactly a
				// TransportadoraDto; otherwise the message is shown.
				return
					new ValidateParameterPessoa<PessoaDto>(
						x => HelperObject.IsExactlyObject<TransportadoraDto>(x.Transportadora),
						"Selecione uma pessoa do tipo 'Transportadora'!",
						TipoPessoaCadastro.Transportadora);
			}
		}

		private void SelecionouTransportadora(PessoaDto pessoa)
		{
			Transportadora = pessoa;
			TrocouTransportadora();
		}

		public ICommand PesquisarTransportadoraCommand
		{
			get
			{
				return new DelegateCommand<ICommand>(PesquisarTransportadora);
			}
		}

		/// <summary>
		/// Searches by the typed NomeTransportadora, limited to carriers, and runs navegarCommand
		/// with the parameter the search supplies.
		/// </summary>
		private async void PesquisarTransportadora(ICommand navegarCommand)
		{
			await PesquisaPessoa.ExecutarAsync(NomeTransportadora,
				TipoPessoaCadastro.Transportadora,
				SelecionouTransportadora,
				parametro => navegarCommand.Execute(parametro),
				true, ValidacaoTransportadora);
		}

		/// <summary>
		/// Ignores the event when nothing is selected, so clearing the list does not overwrite the
		/// fields from an empty selection.
		/// </summary>
		private void VeiculosOnAlterouItemSelecionadoEvent(object sender, VeiculoDto veiculoDto)
		{
			if (Veiculos.PossuiItemSelecionado)
			{
				Placa = veiculoDto.Placa;
				CapacidadeKg = veiculoDto.CapacidadeKg;
				CapacidadeM3 = veiculoDto.CapacidadeM3;
				Tara = veiculoDto.Tara;
			}
		}

		/// <summary>
		/// With no vehicles, it clears the list and resets plate, capacities and tare to empty or
		/// zero. Otherwise it refills the list and positions on the first vehicle, whose selection
		/// handler fills those fields.
		/// </summary>
		public void TrocouTransportadora()
		{
			if (Transportadora.Veiculos.ToList().Count == 0)
			{
				Veiculos.Limpar();
				Placa = string.Empty;
				CapacidadeKg = 0;
				CapacidadeM3 = 0;
				Tara = 0;
			}
			else
			{
				Veiculos.Limpar();
				Veiculos.Adicionar(Transportadora.Veiculos);
				Veiculos.PosicionarNoPrimeiro();
			}
		}

		public PessoaDto Transportadora
		{
			get { return GetProperty(() => Transportadora); }
			set
			{
				// Every change of carrier recomputes NomeTransportadora from it.
				SetProperty(() => Transportadora, value,
					() => NomeTransportadora = ObterNomeTransportadora());
			}
		}

		public string NomeTransportadora
		{
			get
			{
				return GetProperty(() => NomeTransportadora);
			}
			set
			{
				// Clearing the name unlinks the carrier; the vehicle list and vehicle fields are
				// left as they were, since TrocouTransportadora is not called here.
				SetProperty(() => NomeTransportadora, value, RemoverTransportadoraQuandoNomeApagado);
			}
		}

		/// <summary>
		/// A null carrier or the PessoaDtoNull placeholder gives an empty name.
		/// </summary>
		private string ObterNomeTransportadora()
		{
			if (!HelperObject.IsNull(Transportadora) && !HelperObject.Is<PessoaDtoNull>(Transportadora))
				return Transportadora.Nome;

			return string.Empty;
		}

		private void RemoverTransportadoraQuandoNomeApagado()
		{
			if (HelperString.IsNullOrEmpty(NomeTransportadora)
			    && HelperObject.IsNotNull(Transportadora)
			    && HelperObject.IsNot<PessoaDtoNull>(Transportadora))
			{
				Transportadora = new PessoaDtoNull();
			}
		}

		public int Tara
		{
			get { return GetProperty(() => Tara); }
			set { SetProperty(() => Tara, value); }
		}

		public int CapacidadeKg
		{
			get { return GetProperty(() => CapacidadeKg); }
			set { SetProperty(() => CapacidadeKg, value); }
		}

		public int CapacidadeM3
		{
			get { return GetProperty(() => CapacidadeM3); }
			set { SetProperty(() => CapacidadeM3, value); }
		}

		/// <summary>
		/// Transportadora is set before Veiculos is filled from its vehicles. The vehicle whose
		/// plate equals Dto.Placa is then positioned, and the handler is subscribed last, so
		/// loading keeps the stored plate and capacities instead of copying vehicle data.
		/// </summary>
		public override void ProjectedAsViewModel()
		{
			MovimentacoesReferenciadas = new Lista<MovimentacaoReferenciadaDto>();
			MovimentacoesReferenciadas.Adicionar(Dto.MovimentacoesReferenciadas);
			Numero = Dto.Numero;
			DataInclusao = Dto.DataInclusao;
			Observacao = Dto.Observacao;
			Motorista = Dto.Motorista;
			Placa = Dto.Placa.ToUpper();
			DataChegada = Dto.DataChegada;
			DataSaida = Dto.DataSaida;
			Transportadora = Dto.Transportadora;
			Tara = Dto.Tara;
			CapacidadeKg = Dto.CapacidadeKg;
			CapacidadeM3 = Dto.CapacidadeM3;
			Veiculos.Adicionar(Transportadora.Veiculos);
			// Compares against Dto.Placa as stored, not the uppercased Placa set above.
			Veiculos.Posicionar(x => x.Placa.Equals(Dto.Placa));
			Veiculos.AlterouItemSelecionadoEvent += VeiculosOnAlterouItemSelecionadoEvent;
		}

		/// <summary>
		/// Returns without change when dto is not a RomaneioCargaDto; DataInclusao is loaded in
		/// ProjectedAsViewModel but not written back here.
		/// </summary>
		public override void AtualizarDto<T>(ref T dto)
		{
			var romaneiosCargaDto = dto as RomaneioCargaDto;

			if (HelperObject.IsNull(romaneiosCargaDto)) return;

			romaneiosCargaDto.Numero = Numero;
			romaneiosCargaDto.Observacao = Observacao;
			romaneiosCargaDto.MovimentacoesReferenciadas = MovimentacoesReferenciadas.Itens;
			romaneiosCargaDto.Motorista = Motorista;
			romaneiosCargaDto.Placa = Placa;
			romaneiosCargaDto.DataChegada = DataChegada;
			romaneiosCargaDto.DataSaida = DataSaida;
			romaneiosCargaDto.Transportadora = Transportadora;
			romaneiosCargaDto.Tara = Tara;
			romaneiosCargaDto.CapacidadeKg = CapacidadeKg;
			romaneiosCargaDto.CapacidadeM3 = CapacidadeM3;
			base.AtualizarDto(ref romaneiosCargaDto);
		}

		public string ToTituloLista()
		{
			return "Romaneios de carga";
		}

		public string ToTituloFicha()
		{
			return "Romaneio de carga";
		}

		public IFormulario CriarFormulario()
		{
			// The form is built from Dto, not from the bound properties.
			return new RomaneioCargaFormulario(Dto);
		}

		public ICommand<object> RemoverMovimentacaoCommand { get; set; }

		public ICommand DesvincularTransportadoraCommand { get; set; }

		/// <summary>
		/// Refreshes the view after subscribers run; the removal path calls UpdateView itself in
		/// RemoverMovimentacao.
		/// </summary>
		protected virtual void OnAdicionouMovimentacaoEvent(MovimentacaoDto e)
		{
			AdicionouMovimentacaoEvent?.Invoke(this, e);
			UpdateView();
		}

		protected virtual void OnRemoveuMovimentacaoEvent(MovimentacaoReferenciadaDto e)
		{
			RemoveuMovimentacaoEvent?.Invoke(this, e);
		}

		public override void Dispose()
		{
			// Detaches the handler attached in ProjectedAsViewModel.
			Veiculos.AlterouItemSelecionadoEvent -= VeiculosOnAlterouItemSelecionadoEvent;
		}
	}
}
