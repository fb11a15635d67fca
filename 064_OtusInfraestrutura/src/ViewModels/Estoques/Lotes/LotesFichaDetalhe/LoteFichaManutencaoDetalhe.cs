/*
 * Base view model for one lot in a form, shared by the registration, entry and exit variants.
 * ProjectedAsViewModel copies the LoteDto into bindable properties, turning unset dates into the
 * current moment, and then calls the subclass's CriarTiposEstoque. AtualizarDto writes the values
 * back and takes the stock from the item chosen in TiposEstoque. Both commands run one routine
 * that asks for a reason, checks permission, flips Bloqueado and puts a history entry first in
 * MotivosBloqueioDesbloqueio. ProjectedAsViewModel must run before AtualizarDto or Dispose, since
 * both read TiposEstoque.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows.Input;
using MelriRa.Infrastructure.Crosscutting.Helper;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Factory;
using MelriRa.Infrastructure.Crosscutting.Resources.Controles;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura.Models.DadosSistema;
using Otus.Infraestrutura.ViewModels.Estoques.Lotes.LotesListaDetalhe;
using Otus.Infraestrutura.ViewModels.Estoques.TiposEstoque;

namespace Otus.Infraestrutura.ViewModels.Estoques.Lotes.LotesFichaDetalhe
{
	public abstract class LoteFichaManutencaoDetalhe : FichaManutencaoDetalheBase<LoteDto>
	{
		protected readonly EstoqueDto EstoqueProdutoEmpresa;
		/// <summary>
		/// Static, so all instances share one value; the DataFabricacao setter writes it, and
		/// ValidarDataValidade reads it when the validation context carries no form.
		/// </summary>
		private static DateTime _dataFabricacao;

		protected LoteFichaManutencaoDetalhe(LoteDto dto)
			: base(dto)
		{
			EstoqueProdutoEmpresa = dto.Estoque;
			BloquearCommand = new DelegateCommand(Bloquear, PodeBloquear);
			DesbloquearCommand = new DelegateCommand(Desbloquear, PodeDesbloquear);
		}

		/// <summary>
		/// Called from ProjectedAsViewModel rather than the constructor, so subclass fields
		/// assigned after the base constructor, such as the movement stock, are already set when it
		/// runs.
		/// </summary>
		protected abstract void CriarTiposEstoque();

		private void Bloquear()
		{
			BloquearEDesbloquear();
		}

		private void BloquearEDesbloquear()
		{
			string motivo = string.Empty;
			// Only an OK answer goes on; cancelling leaves the state and the history unchanged.
			if (DialogoFactory.MostrarDialogoEntradaString(ref motivo, "Motivo", "Informe o motivo.", null, false, false, true, motivo) == System.Windows.MessageBoxResult.OK)
			{
				if (string.IsNullOrEmpty(motivo))
				{
					// An OK with an empty reason throws, so nothing is toggled.
					throw new Exception("Não será bloqueado/desbloqueado. Motivo não informado.");
				}
				if (HelperObject.IsNull(MotivosBloqueioDesbloqueio))
				{
					MotivosBloqueioDesbloqueio = new Lista<HistoricoLoteDto>();
				}
				// Without the lot block permission the method returns after the reason was typed,
				// with no toggle and no history entry.
				if (HelperObject.IsNull(AutenticacaoService.Instancia.VerificarPermissao<ProdutoServico, PermitirBloquearEDesbloquearLote>()))
				{
					return;
				}
				Bloqueado = !Bloqueado;
				// Index 0 keeps the newest entry first, the same order ProjectedAsViewModel loads
				// with; the entry records the state after the toggle.
				MotivosBloqueioDesbloqueio.Inserir(0, new HistoricoLoteDto()
				{
					Data = DateTime.Now,
					Motivo = motivo,
					Bloqueado = Bloqueado
				});
				// Toggled instead of set to true, so the value changes on every call.
				FocoNoNumero = !FocoNoNumero;
			}
		}

		private bool PodeBloquear()
		{
			// Only the registration form can block or unblock; the entry and exit forms never
			// enable either command.
			return !Bloqueado && this is LoteFichaCadastroDetalhe;
		}

		private void Desbloquear()
		{
			BloquearEDesbloquear();
		}

		private bool PodeDesbloquear()
		{
			return Bloqueado && this is LoteFichaCadastroDetalhe;
		}

		public bool IsReadOnly
		{
			get { return !(this is LoteFichaCadastroDetalhe); }
		}

		public bool IsEnabled
		{
			get { return !Bloqueado; }
		}

		[Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Número do lote' é obrigatório.")]
		public string Numero
		{
			get { return GetProperty(() => Numero); }
			set { SetProperty(() => Numero, value); }
		}

		[NaoPermitirDataMaiorQueDataAtual(ErrorMessage = "A 'Data de fabricação' deve ser menor ou igual a data atual.")]
		public DateTime DataFabricacao
		{
			get { return GetProperty(() => DataFabricacao); }
			// The callback also stores the date in the static field that ValidarDataValidade falls
			// back on.
			set { SetProperty(() => DataFabricacao, value, () => _dataFabricacao = value); }
		}

		[CustomValidation(typeof(LoteFichaManutencaoDetalhe), "ValidarDataValidade", ErrorMessage = "A 'Data de validade' deve ser maior que a data de fabricação.")]
		public DateTime DataValidade
		{
			get { return GetProperty(() => DataValidade); }
			set { SetProperty(() => DataValidade, value); }
		}

		public decimal QuantidadeEmEstoque
		{
			get { return GetProperty(() => QuantidadeEmEstoque); }
			set { SetProperty(() => QuantidadeEmEstoque, value); }
		}

		/// <summary>
		/// Compares dates without their time, and equal days pass: fabrication 10/03 14:00 with
		/// validity 10/03 08:00 is valid, while validity 09/03 fails. The reference is the form's
		/// own DataFabricacao when the context has one, otherwise the last value stored in the
		/// static field.
		/// </summary>
		public static ValidationResult ValidarDataValidade(object value, ValidationContext context)
		{
			var ficha = context == null ? null : context.ObjectInstance as LoteFichaManutencaoDetalhe;
			var dataFabricacao = ficha != null ? ficha.DataFabricacao : _dataFabricacao;
			return (value.TryToDateTime().Date) >= dataFabricacao.Date ? ValidationResult.Success : new ValidationResult(string.Empty);
		}

		public bool FocoNaQuantidade
		{
			get { return GetProperty(() => FocoNaQuantidade); }
			set { SetProperty(() => FocoNaQuantidade, value); }
		}

		public bool FocoNoNumero
		{
			get { return GetProperty(() => FocoNoNumero); }
			set { SetProperty(() => FocoNoNumero, value); }
		}

		public bool Bloqueado
		{
			get { return GetProperty(() => Bloqueado); }
			set { SetProperty(() => Bloqueado, value); }
		}

		public Lista<HistoricoLoteDto> MotivosBloqueioDesbloqueio
		{
			get { return GetProperty(() => MotivosBloqueioDesbloqueio); }
			set { SetProperty(() => MotivosBloqueioDesbloqueio, value); }
		}

		public Lista<TipoEstoque> TiposEstoque { get; protected set; }

		public override void ProjectedAsViewModel()
		{
			Numero = Dto.Numero;
			// DateTime.MinValue marks an unset date and becomes the current moment.
			DataFabricacao = Dto.DataFabricacao == DateTime.MinValue ? DateTime.Now : Dto.DataFabricacao;
			DataValidade = Dto.DataValidade == DateTime.MinValue ? DateTime.Now : Dto.DataValidade;
			QuantidadeEmEstoque = Dto.Estoque.QuantidadeSaldo;
			CriarTiposEstoque();
			if (!string.IsNullOrEmpty(Numero))
			{
				// When the lot already has a number, focus moves to the quantity after a delay of
				// 100; the toggle makes each request a real change.
				DormirAsync(100, x => FocoNaQuantidade = !FocoNaQuantidade);
			}
			Bloqueado = Dto.Bloqueado;
			if (HelperObject.IsNull(MotivosBloqueioDesbloqueio))
			{
				MotivosBloqueioDesbloqueio = new Lista<HistoricoLoteDto>();
			}
			MotivosBloqueioDesbloqueio.Adicionar(Dto.MotivosBloqueioDesbloqueio.OrderByDescending(x => x.Data).ToListEmptyWhenNull());
		}

		public override void AtualizarDto<T>(ref T dto)
		{
			var dtoOtusLote = dto as LoteDto;
			if (HelperObject.IsNull(dtoOtusLote))
			{
				return;
			}
			dtoOtusLote.Numero = Numero;
			dtoOtusLote.DataFabricacao = DataFabricacao;
			dtoOtusLote.DataValidade = DataValidade;
			// Needs a selected item in TiposEstoque; the lot's stock becomes that item's
			// EstoqueDto.
			dtoOtusLote.Estoque = TiposEstoque.ItemSelecionado.EstoqueDto;
			dtoOtusLote.Bloqueado = Bloqueado;
			dtoOtusLote.MotivosBloqueioDesbloqueio = MotivosBloqueioDesbloqueio.Itens;
		}

		public ICommand BloquearCommand { get; set; }

		public ICommand DesbloquearCommand { get; set; }

		public override void Dispose()
		{
			// TiposEstoque exists only after ProjectedAsViewModel has run.
			TiposEstoque.Dispose();
			base.Dispose();
		}
	}
}
