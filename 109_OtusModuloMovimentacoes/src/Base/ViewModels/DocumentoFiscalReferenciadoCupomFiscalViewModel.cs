/*
 * Entry form for one fiscal coupon referenced by a document. AdicionarCommand runs only when
 * PodeAdicionar accepts the fields. Adicionar then builds a DocumentoFiscalReferenciadoDto, hands
 * it to the callback given in the constructor, and clears the fields for the next coupon.
 */
using System;
using MelriRa.Application.Main.Dto.Movimentacoes;
using DevExpress.Mvvm;
using System.Windows.Input;
namespace Otus.Modulo.Movimentacoes.Base.ViewModels
{
	public class DocumentoFiscalReferenciadoCupomFiscalViewModel : DocumentoFiscalReferenciadoViewModel
	{
		/// <summary>
		/// Receives each built dto; this view model does not store the added coupons itself.
		/// </summary>
		private readonly Action<DocumentoFiscalReferenciadoDto> _adicionarAction;
		public int COO
		{
			get
			{
				return GetProperty(() => COO);
			}
			set
			{
				SetProperty(() => COO, value);
			}
		}

		public string NumeroFabricacao
		{
			get
			{
				return GetProperty(() => NumeroFabricacao);
			}
			set
			{
				SetProperty(() => NumeroFabricacao, value);
			}
		}

		public int NumeroEcf
		{
			get
			{
				return GetProperty(() => NumeroEcf);
			}
			set
			{
				SetProperty(() => NumeroEcf, value);
			}
		}

		public DateTime DataEmissao
		{
			get
			{
				return GetProperty(() => DataEmissao);
			}
			set
			{
				SetProperty(() => DataEmissao, value);
			}
		}

		public ICommand AdicionarCommand { get; set; }

		public override int Codigo => 3;
		public override string Descricao => "Cupom fiscal";
		public DocumentoFiscalReferenciadoCupomFiscalViewModel(Action<DocumentoFiscalReferenciadoDto> adicionarAction)
		{
			_adicionarAction = adicionarAction;
			DataEmissao = DateTime.Today;
			AdicionarCommand = new DelegateCommand(Adicionar, PodeAdicionar);
		}

		/// <summary>
		/// The manufacturing number needs at least 20 characters, and COO and ECF number must both
		/// be positive. For example, "ABC" with COO 10 is rejected for its length.
		/// </summary>
		private bool PodeAdicionar() => !string.IsNullOrEmpty(NumeroFabricacao) && NumeroFabricacao.Length >= 20 && COO > 0 && NumeroEcf > 0 && DataEmissao.Date != DateTime.MinValue.Date;
		private void Adicionar()
		{
			// The manufacturing number is stored upper-cased. PodeAdicionar has already ensured it
			// is not null when the command runs.
			_adicionarAction(new DocumentoFiscalReferenciadoDto
			{
				NumeroFabricacao = NumeroFabricacao.ToUpper(),
				NumeroEcf = NumeroEcf,
				DataEmissao = DataEmissao,
				NumeroCoo = COO,
				Modelo = new ModeloDocumentoFiscalDto { Codigo = 25, Descricao = "Cupom Fiscal", Modelo = "2D" }
			});
			// Resetting the fields disables the command again until a new valid coupon is typed;
			// the date goes back to today.
			COO = 0;
			NumeroFabricacao = string.Empty;
			NumeroEcf = 0;
			DataEmissao = DateTime.Today;
		}
	}
}
