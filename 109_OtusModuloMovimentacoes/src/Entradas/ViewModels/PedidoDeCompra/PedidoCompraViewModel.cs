/*
 * View model for a purchase order. It tags the movement as a purchase order and keeps a payment
 * method, which can be picked from a list, taken from the chosen supplier or cleared, and which is
 * written back into the DTO. It accepts only products as items and suppliers as people, allows
 * editing only while the order is awaiting, and keeps system calculation off.
 */
using System;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Financeiros.Formas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.NotasFiscais;
using MelriRa.Application.Main.Dto.SISTEMA.Documento;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models.DadosSistema;
using Otus.Modulo.Movimentacoes.Base.ViewModels;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Abas;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Totalizacoes;
using Otus.Modulo.Movimentacoes.Resources;

namespace Otus.Modulo.Movimentacoes.Entradas.ViewModels.PedidoDeCompra
{
	public class PedidoCompraViewModel : DocumentoAuxiliarPrevisaoViewModel
	{
		public PedidoCompraViewModel()
		{}

		public PedidoCompraViewModel(MovimentacaoBaseDto dto) : base(dto)
		{
			// Every DTO passed through this constructor is tagged as a purchase order, whatever
			// type it had before.
			Dto.Tipo = TipoMovimentacao.PedidoCompra;
			// The command is disabled while the payment method is the FormaPagamentoDtoNull
			// object.
			RemoverFormaPagamentoCommand = new DelegateCommand(RemoverFormaPagamento, PodeRemoverFormaPagamento);
		}

		protected override void CallBackSetPropriedadePessoa(PessoaDto pessoa)
		{
			// Only a supplier with a real payment method replaces the current one; a supplier
			// whose method is the null object leaves it unchanged.
			if (pessoa.Fornecedor.FormaPagamento.IsNot<FormaPagamentoDtoNull>())
				FormaPagamento = pessoa.Fornecedor.FormaPagamento;
			base.CallBackSetPropriedadePessoa(pessoa);
		}

		private bool PodeRemoverFormaPagamento()
		{
			return !FormaPagamento.Is<FormaPagamentoDtoNull>();
		}

		private void RemoverFormaPagamento()
		{
			FormaPagamento = new FormaPagamentoDtoNull();
		}

		public ISelecaoCommandParameter FormaPagamentoCommandParameter
		{
			get
			{
				// A new parameter is built on each read, and picking an entry in
				// FormaPagamentoListaView sets the payment method.
				return new SelecaoCommandParameter<FormaPagamentoDto>("FormaPagamentoListaView", dto =>
				{
					FormaPagamento = dto;
				});
			}
		}

		public ICommand RemoverFormaPagamentoCommand { get; set; }

		public override ValidateParameter<ProdutoServicoEmpresaDto> ValidarProdutoServicoSelecionado(string informacaoPesquisa,
			bool validarVendavel = true)
		{
			// An item passes only when its product satisfies IsExactlyObject<ProdutoDto>, and
			// CadastroTipoProduto is the message shown otherwise.
			return new ValidateParameter<ProdutoServicoEmpresaDto>(x => { return x.ProdutoServico.Produto.IsExactlyObject<ProdutoDto>(); },
				Messages.CadastroTipoProduto, HorizontalAlignment.Center);
		}

		protected override ValidateParameterPessoa<PessoaDto> ValidatePessoaCommandParameter
		{
			get
			{
				return new ValidateParameterPessoa<PessoaDto>(pessoaDto => { return pessoaDto.Fornecedor.IsExactlyObject<FornecedorDto>(); },
					Messages.CadastroTipoFornecedor, TipoPessoaCadastro.Fornecedor, HorizontalAlignment.Center);
			}
		}

		public FormaPagamentoDto FormaPagamento
		{
			get { return GetProperty(() => FormaPagamento); }
			set { SetProperty(() => FormaPagamento, value); }
		}

		public override void ProjectedAsViewModel()
		{
			FormaPagamento = MovimentacaoDto.FormaPagamento;
			base.ProjectedAsViewModel();
			// Only an order that has not been numbered yet gets the default term. For example, a
			// new order with Numero 0 takes ConfiguracaoDto.Saida.DiasPrazoPadraoDavDavOs, while
			// an order numbered 15 keeps the DiasPrazo left by the base projection.
			if (this.MovimentacaoDto.Numero == 0)
				this.DiasPrazo = ConfiguracaoDto.Saida.DiasPrazoPadraoDavDavOs.Valor;
		}
		protected override void CalculadoPeloSistemaProjectedAsViewModel()
		{
			// System calculation is always forced off for purchase orders, whatever the loaded
			// data holds.
			CalculadoPeloSistema = false;
		}

		public override void AtualizarDto<T>(ref T dto)
		{
			var movimentacaoDto = (dto as MovimentacaoDto);
			// A dto that is not a MovimentacaoDto becomes null here, and the method returns
			// without writing anything, not even the base fields.
			if (movimentacaoDto.IsNull())
				return;
			movimentacaoDto.FormaPagamento = FormaPagamento;

			// The base gets the cast local by ref, so the caller's dto sees changes to its fields
			// but not a replacement instance.
			base.AtualizarDto<MovimentacaoDto>(ref movimentacaoDto);
		}

		public override string FichaAtualizar
		{
			get { return "PedidoCompraFichaAtualizarView"; }
		}

		public override int Modulo
		{
			get { return (int)Modulos.PedidoCompra; }
		}

		public override int DireitoManter { get { return (int)DireitoMovimentacao.DevolucaoFornecedorManter; } }

		public override bool PodeEditar
		{
			get { return Situacao.Is<SituacoesMovimentacao.Aguardando>(); }
		}

		public override Type ObterTipoFormulario()
		{
			return typeof(PedidoCompraFormulario);
		}

		public override Type ObterTipoViewModelPrincipal()
		{
			return typeof(PedidoCompraViewModel);
		}

		public override string ToTituloFicha()
		{
			return HelperEnum.RetornarDescricao(TipoMovimentacao.PedidoCompra);
		}
	}
} 
