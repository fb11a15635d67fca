/*
 * Describes a special price condition for a mobile client: a quantity, a price, four flags
 * choosing how it applies, and a validity period.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
	public class CondicaoEspecialMobileDto
	{
		public decimal Quantidade { get; set; }
		public decimal Preco { get; set; }
		public bool PrecoDiferenciadoUltimoItem { get; set; }
		public bool PrecoDiferenciadoTodosOsItens { get; set; }
		public bool PrecoDiferenciadoTodosOsItensAPartirDeterminadaQuantidade { get; set; }
		public bool PercentualDescontoTodosOsItensAPartirDeterminadaQuantidade { get; set; }
		/// <summary>
		/// The validity dates are plain strings, so no date format is checked here.
		/// </summary>
		public string DataVigenciaInicial {get;set;}
		public string DataVigenciaFinal {get;set;}
	}
}
