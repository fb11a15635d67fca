/*
 * Holds the customer-specific part of a person record form as change-notifying properties. The
 * constructor takes the customer DTO and the accounts the user may pick from. ProjectedAsViewModel
 * copies the DTO into the properties and builds the account and payment-species choice lists.
 * AtualizarDto writes the properties back into a PessoaDto, or writes a null object when the
 * customer type is not selected. Remove commands clear one selection each and are enabled only
 * while that selection is set. Selection parameters and search commands fill the salesperson and
 * carrier reference/name pairs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.Formas;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using Otus.Infraestrutura.Commands;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.TiposCadastro {
	/// <summary>
	/// The generic arguments pair the real customer DTO with its null-object counterpart, which
	/// AtualizarDto stores when this registration type is unselected.
	/// </summary>
	public class ClienteViewModel : TipoCadastro<ClienteDto, ClienteDtoNull> {
		/// <summary>
		/// Source for the Contas choice list; it is never null after construction.
		/// </summary>
		private readonly IEnumerable<ContaDto> _contasDisponiveis;

		/// <summary>
		/// With no accounts given, Contas stays empty, so any stored ContaReferencia resolves to a
		/// null Conta.
		/// </summary>
		public ClienteViewModel(ClienteDto dto) : this(dto, new List<ContaDto>()) {
		}

		public ClienteViewModel(ClienteDto dto, IEnumerable<ContaDto> contas) : base(dto) {
			// A null argument becomes an empty list, so building the ObservableCollection in
			// ProjectedAsViewModel does not get a null source.
			_contasDisponiveis = contas ?? new List<ContaDto>();

			// Each remove command pairs a clearing action with a predicate that reports whether
			// there is anything to clear.
			RemoverTransportadoraCommand = new DelegateCommand(RemoverTransportadora, PodeRemoverTransportadora);
			RemoverVendedorCommand = new DelegateCommand(RemoverVendedor, PodeRemoverVendedor);
			RemoverTabelaPrecoCommand = new DelegateCommand(RemoverTabelaPreco, PodeRemoverTabelaPreco);
			RemoverFormaPagamentoCommand = new DelegateCommand(RemoverFormaPagamento, PodeRemoverFormaPagamento);
			RemoverContaCommand = new DelegateCommand(RemoverConta, PodeRemoverConta);
			RemoverEspeciePagamentoCommand = new DelegateCommand(RemoverEspeciePagamento, PodeRemoverEspeciePagamento);
		}

		#region Commands

		/// <summary>
		/// Conta and EspeciePagamento use plain null for "none", unlike TabelaPreco and
		/// FormaPagamento, which use null objects. AtualizarDto turns null into an empty reference
		/// or code 0.
		/// </summary>
		private void RemoverConta() {
			Conta = null;
		}

		private bool PodeRemoverConta() {
			return Conta.IsNotNull();
		}

		private void RemoverEspeciePagamento() {
			EspeciePagamento = null;
		}

		private bool PodeRemoverEspeciePagamento() {
			return EspeciePagamento.IsNotNull();
		}

		/// <summary>
		/// A new parameter is built on every read. It names the list view to open and assigns the
		/// chosen table to TabelaPreco.
		/// </summary>
		public virtual SelecaoCommandParameter<TabelaPrecoDto> TabelaPrecoCommandParameter => new SelecaoCommandParameter<TabelaPrecoDto>("TabelaPrecoListaView", tabela => TabelaPreco = tabela, true);

		/// <summary>
		/// Carrier presence is judged by the name alone. Removal clears the reference as well, so
		/// AtualizarDto saves an empty reference.
		/// </summary>
		private bool PodeRemoverTransportadora() {
			return !string.IsNullOrEmpty(TransportadoraNome);
		}

		private void RemoverTransportadora() {
			TransportadoraReferencia = string.Empty;
			TransportadoraNome = string.Empty;
		}

		private bool PodeRemoverVendedor() {
			return !string.IsNullOrEmpty(VendedorNome);
		}

		private void RemoverVendedor() {
			VendedorReferencia = string.Empty;
			VendedorNome = string.Empty;
		}

		/// <summary>
		/// Uses a null object rather than null, so the saved DTO carries TabelaPrecoDtoNull and
		/// PodeRemoverTabelaPreco can test the type.
		/// </summary>
		private void RemoverTabelaPreco() {
			TabelaPreco = new TabelaPrecoDtoNull();
		}

		private bool PodeRemoverTabelaPreco() {
			return !TabelaPreco.Is<TabelaPrecoDtoNull>();
		}

		/// <summary>
		/// Works like TabelaPrecoCommandParameter but for the payment form, opening
		/// FormaPagamentoListaView.
		/// </summary>
		public virtual SelecaoCommandParameter<FormaPagamentoDto> FormaPagamentoCommandParameter => new SelecaoCommandParameter<FormaPagamentoDto>("FormaPagamentoListaView", formaPagamento => FormaPagamento = formaPagamento, true);

		/// <summary>
		/// Same null-object convention as RemoverTabelaPreco.
		/// </summary>
		private void RemoverFormaPagamento() {
			FormaPagamento = new FormaPagamentoDtoNull();
		}

		private bool PodeRemoverFormaPagamento() {
			return !FormaPagamento.Is<FormaPagamentoDtoNull>();
		}

		#endregion

		#region Seleção

		/// <summary>
		/// The user picks from the person list. A pick is accepted only if validacaoVendedor
		/// passes, and then both the id and the name are stored.
		/// </summary>
		public ISelecaoCommandParameter VendedorCommandParameter => new SelecaoValidacaoCommandParameter<PessoaDto>("PessoaListaView", pessoaDto => {
			VendedorReferencia = pessoaDto.Id;
			VendedorNome = pessoaDto.Nome;
		}, validacaoVendedor);

		/// <summary>
		/// A person counts as a salesperson when Fisica.Vendedor is not the VendedorDtoNull null
		/// object; otherwise the given message is shown.
		/// </summary>
		private ValidateParameterPessoa<PessoaDto> validacaoVendedor => new ValidateParameterPessoa<PessoaDto>(x => x.Fisica.Vendedor.IsNot<VendedorDtoNull>(), "Selecione uma pessoa do tipo 'Vendedor'!", TipoPessoaCadastro.Vendedor, HorizontalAlignment.Center);

		public ICommand PesquisarVendedorCommand => new DelegateCommand<ICommand>(PesquisarVendedor);

		/// <summary>
		/// async void because it runs as a command handler. The search starts from the text
		/// currently in VendedorNome. The caller's navigation command is passed in as a callback
		/// that PesquisaPessoa may execute with a parameter. The same validator as the list
		/// selection applies.
		/// </summary>
		private async void PesquisarVendedor(ICommand navegarCommand) {
			await PesquisaPessoa.ExecutarAsync(VendedorNome, TipoPessoaCadastro.Vendedor, pessoaDto => {
				VendedorReferencia = pessoaDto.Id;
				VendedorNome = pessoaDto.Nome;
			}, parametro =>  navegarCommand.Execute(parametro), true, validacaoVendedor);
		}

		/// <summary>
		/// Mirrors VendedorCommandParameter, but validates that the chosen person has a non-null
		/// Transportadora.
		/// </summary>
		public ISelecaoCommandParameter TransportadoraCommandParameter =>
			new SelecaoValidacaoCommandParameter<PessoaDto>("PessoaListaView", pessoaDto => {
			TransportadoraReferencia = pessoaDto.Id;
			TransportadoraNome = pessoaDto.Nome;
		}, validacaoTransportadora);

		private ValidateParameterPessoa<PessoaDto> validacaoTransportadora => new ValidateParameterPessoa<PessoaDto>(x => x.Transportadora.IsNot<TransportadoraDtoNull>(), "Selecione uma pessoa do tipo 'Transportadora'!", TipoPessoaCadastro.Transportadora, HorizontalAlignment.Center);

		public ICommand PesquisarTransportadoraCommand => new DelegateCommand<ICommand>(PesquisarTransportadora);

		/// <summary>
		/// Same flow as PesquisarVendedor, using the carrier name, type and validator.
		/// </summary>
		private async void PesquisarTransportadora(ICommand navegarCommand) {
			await PesquisaPessoa.ExecutarAsync(TransportadoraNome, TipoPessoaCadastro.Transportadora, pessoaDto => {
				TransportadoraReferencia = pessoaDto.Id;
				TransportadoraNome = pessoaDto.Nome;
			}, parametro =>  navegarCommand.Execute(parametro), true, validacaoTransportadora);
		}

		#endregion

		#region Propriedades

		public DelegateCommand RemoverTabelaPrecoCommand { get; set; }
		public DelegateCommand RemoverFormaPagamentoCommand { get; set; }

		/// <summary>
		/// Comes from system-wide data, not from this record, so it is the same for every customer.
		/// </summary>
		public bool AlterarLimiteCredito => DadosSistema.PermitirAlterarLimiteCredito;

		public decimal LimiteCredito {
			get { return GetProperty(() => LimiteCredito); }
			set { SetProperty(() => LimiteCredito, value); }
		}

		public bool GerarCreditoCashback {
			get { return GetProperty(() => GerarCreditoCashback); }
			set { SetProperty(() => GerarCreditoCashback, value); }
		}

		public TabelaPrecoDto TabelaPreco {
			get { return GetProperty(() => TabelaPreco); }
			set { SetProperty(() => TabelaPreco, value); }
		}

		public FormaPagamentoDto FormaPagamento {
			get { return GetProperty(() => FormaPagamento); }
			set { SetProperty(() => FormaPagamento, value); }
		}

		/// <summary>
		/// Plain auto-property without change notification. It is only copied from the DTO and
		/// back.
		/// </summary>
		public DateTime DataUltimaVenda { get; set; }

		public string TransportadoraNome {
			get { return GetProperty(() => TransportadoraNome); }
			set { SetProperty(() => TransportadoraNome, value); }
		}

		public string TransportadoraReferencia {
			get { return GetProperty(() => TransportadoraReferencia); }
			set { SetProperty(() => TransportadoraReferencia, value); }
		}

		public string VendedorNome {
			get { return GetProperty(() => VendedorNome); }
			set { SetProperty(() => VendedorNome, value); }
		}

		public string VendedorReferencia {
			get { return GetProperty(() => VendedorReferencia); }
			set { SetProperty(() => VendedorReferencia, value); }
		}

		public int DiasPrimeiroContatoPosVendaCliente {
			get { return GetProperty(() => DiasPrimeiroContatoPosVendaCliente); }
			set { SetProperty(() => DiasPrimeiroContatoPosVendaCliente, value); }
		}

		public decimal PercentualRetencaoIr {
			get { return GetProperty(() => PercentualRetencaoIr); }
			set { SetProperty(() => PercentualRetencaoIr, value); }
		}

		public ObservableCollection<ContaDto> Contas {
			get { return GetProperty(() => Contas); }
			set { SetProperty(() => Contas, value); }
		}

		public ContaDto Conta {
			get { return GetProperty(() => Conta); }
			set { SetProperty(() => Conta, value); }
		}

		public ObservableCollection<EspeciePagamento> Especies {
			get { return GetProperty(() => Especies); }
			set { SetProperty(() => Especies, value); }
		}

		public EspeciePagamento EspeciePagamento {
			get { return GetProperty(() => EspeciePagamento); }
			set { SetProperty(() => EspeciePagamento, value); }
		}

		#endregion

		/// <summary>
		/// Order matters: Contas must be built before Conta is looked up, and Especies before
		/// EspeciePagamento. Example: an empty ContaReferencia gives a null Conta, as does a
		/// reference not found in Contas. A CodigoEspeciePagamento of 0 or less gives a null
		/// species. Each call replaces both collections with new instances.
		/// </summary>
		public override void ProjectedAsViewModel() {
			base.ProjectedAsViewModel();
			LimiteCredito = Dto.LimiteCredito;
			GerarCreditoCashback = Dto.GerarCreditoCashback;
			TabelaPreco = Dto.TabelaPreco;
			DataUltimaVenda = Dto.DataUltimaVenda;
			FormaPagamento = Dto.FormaPagamento;
			VendedorNome = Dto.VendedorNome;
			VendedorReferencia = Dto.VendedorReferencia;
			TransportadoraNome = Dto.TransportadoraNome;
			TransportadoraReferencia = Dto.TransportadoraReferencia;
			DiasPrimeiroContatoPosVendaCliente = Dto.DiasPrimeiroContatoPosVendaCliente;
			PercentualRetencaoIr = Dto.PercentualRetencaoIr;
			Contas = new ObservableCollection<ContaDto>(_contasDisponiveis);
			Conta = string.IsNullOrEmpty(Dto.ContaReferencia) ? null : Contas.FirstOrDefault(x => x.Id.Equals(Dto.ContaReferencia));
			// The species choices come from the repository's default customer list, not from the
			// DTO.
			Especies = new ObservableCollection<EspeciePagamento>(new EspeciePagamentoValueObjectRepository().EspeciesPagamentoPadraoCliente);
			EspeciePagamento = Dto.CodigoEspeciePagamento <= 0 ? null : Especies.FirstOrDefault(x => x.Codigo.Equals(Dto.CodigoEspeciePagamento));
		}

		public override void AtualizarDto<T>(ref T dto) {
			// Only PessoaDto targets are updated; for any other T the dto is left unchanged.
			if (!(dto is PessoaDto)) {
				return;
			}

			var pessoaDto = (PessoaDto)(dto as PessoaDto);
			// When the customer type is not selected, the whole Cliente becomes a null object and
			// edits are discarded. The names VendedorNome and TransportadoraNome are not written;
			// only their references are.
			pessoaDto.Cliente = !Selecionado
				? (ClienteDto)new ClienteDtoNull()
				: new ClienteDto {
					LimiteCredito = LimiteCredito,
					GerarCreditoCashback = GerarCreditoCashback,
					TabelaPreco = TabelaPreco,
					DataUltimaVenda = DataUltimaVenda,
					FormaPagamento = FormaPagamento,
					VendedorReferencia = VendedorReferencia,
					TransportadoraReferencia = TransportadoraReferencia,
					DiasPrimeiroContatoPosVendaCliente = DiasPrimeiroContatoPosVendaCliente,
					PercentualRetencaoIr = PercentualRetencaoIr,
					ContaReferencia = Conta?.Id ?? string.Empty,
					CodigoEspeciePagamento = EspeciePagamento?.Codigo ?? 0
				};
			// The base receives the same PessoaDto object that Cliente was just assigned on.
			base.AtualizarDto(ref pessoaDto);
		}

		#region Permissões Tela

		/// <summary>
		/// Visible to the listed management/admin profiles, or whenever the system contains
		/// additional module 24.
		/// </summary>
		public bool MostrarTabelaPreco =>
			DadosSistema.PodeExecutarFuncao(typeof(Gerencial), typeof(Administrador), typeof(AdministradorIndustria)) ||
			DadosSistema.ContemModuloAdicional(24);

		/// <summary>
		/// Restricted to the two administrator profiles, with no module alternative;
		/// MostrarTransportadora below uses the same rule.
		/// </summary>
		public bool MostrarFormaPagamento => DadosSistema.PodeExecutarFuncao(typeof(Administrador), typeof(AdministradorIndustria));

		public bool MostrarTransportadora => DadosSistema.PodeExecutarFuncao(typeof(Administrador), typeof(AdministradorIndustria));

		public ICommand RemoverTransportadoraCommand { get; set; }
		public ICommand RemoverVendedorCommand { get; set; }
		public DelegateCommand RemoverContaCommand { get; set; }
		public DelegateCommand RemoverEspeciePagamentoCommand { get; set; }

		#endregion
	}
}
