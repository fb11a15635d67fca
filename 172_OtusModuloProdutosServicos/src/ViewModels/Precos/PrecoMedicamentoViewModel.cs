/*
 * Extends the product price view model with two medicine price fields. It reads them from the
 * DTO's Medicamento when projecting and writes them back before the base class writes its own
 * fields.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Precos
{
	public class PrecoMedicamentoViewModel : PrecoProdutoViewModel
	{


		/// <summary>
		/// No component source is passed to the base, and the company-is-matriz flag is forwarded
		/// unchanged.
		/// </summary>
		public PrecoMedicamentoViewModel(ProdutoServicoEmpresaDto dto, bool empresaIsMatriz)
			: base(dto, null, empresaIsMatriz)
		{
		}

		public decimal PrecoMaximoConsumidor
		{
			get => GetProperty(() => PrecoMaximoConsumidor);
			set => SetProperty(() => PrecoMaximoConsumidor, value);
		}

		public decimal PrecoUnitarioApresentacaoReferenciaBolsaFamilia
		{
			get => GetProperty(() => PrecoUnitarioApresentacaoReferenciaBolsaFamilia);
			set => SetProperty(() => PrecoUnitarioApresentacaoReferenciaBolsaFamilia, value);
		}

		public override void ProjectedAsViewModel()
		{
			base.ProjectedAsViewModel();
			PrecoMaximoConsumidor = Dto.ProdutoServico.Produto.Medicamento.PrecoMaximoConsumidor;
			PrecoUnitarioApresentacaoReferenciaBolsaFamilia = Dto.ProdutoServico.Produto.Medicamento.
				PrecoUnitarioApresentacaoReferenciaBolsaFamilia;
		}

		public override void AtualizarDto<T>(ref T dto)
		{
			// Targets that are not ProdutoServicoEmpresaDto are left untouched, and the base
			// update is skipped too.
			var target = dto as ProdutoServicoEmpresaDto;
			if (target == null)
			{
				return;
			}

			// A null-object Medicamento is replaced by a fresh MedicamentoDto so the two prices
			// have somewhere to be stored.
			if (target.ProdutoServico.Produto.Medicamento.Is<MedicamentoDtoNull>())
			{
				target.ProdutoServico.Produto.Medicamento = new MedicamentoDto();
			}

			target.ProdutoServico.Produto.Medicamento.PrecoMaximoConsumidor = PrecoMaximoConsumidor;
			target.ProdutoServico.Produto.Medicamento.
				PrecoUnitarioApresentacaoReferenciaBolsaFamilia = 
				PrecoUnitarioApresentacaoReferenciaBolsaFamilia;
			// The cast local is passed on, so any reassignment the base makes stays in that local.
			base.AtualizarDto(ref target);
		}
	}
}
