/*
 * Normal stock type for outflows; a quantity above the company's current stock fails validation.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using System.ComponentModel.DataAnnotations;

namespace Otus.Infraestrutura.ViewModels.Estoques.TiposEstoque
{
	public class TipoEstoqueNormalSaidaViewModel : TipoEstoqueNormalViewModel
	{
		/// <summary>
		/// Static, so every instance shares the value stored by the latest
		/// SetarEstoqueProdutoEmpresa call.
		/// </summary>
		private static decimal _quantidade;

		public TipoEstoqueNormalSaidaViewModel(EstoqueDto estoqueDto) : base(estoqueDto)
		{
		}

		[CustomValidation(typeof(TipoEstoqueNormalSaidaViewModel), nameof(ValidarQuantidade), ErrorMessage = "Lote do produto vai ficar com estoque negativo.")]
		public override decimal Quantidade
		{
			get => GetProperty(() => Quantidade);
			set => SetProperty(() => Quantidade, value, () => Dto.Quantidade = Quantidade);
		}

		public static ValidationResult ValidarQuantidade(object value, ValidationContext context)
		{
			var quantidade = value as decimal?;
			// A null value counts as 0. Example: stock 10 and quantity 12 fail; quantity 10
			// passes.
			if (!((quantidade ?? 0) > _quantidade))
				return ValidationResult.Success;

			return new ValidationResult(string.Empty);
		}

		public override void SetarEstoqueProdutoEmpresa(EstoqueDto estoque)
		{
			base.SetarEstoqueProdutoEmpresa(estoque);
			_quantidade = estoque.Quantidade;
		}
	}
}
