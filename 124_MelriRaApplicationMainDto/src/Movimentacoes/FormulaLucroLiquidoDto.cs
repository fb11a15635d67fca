/*
 * Declares FormulaLucroLiquidoDto and FormulaPontoEquilibrioDto, two EntityBaseDto types carrying
 * the same eight boolean flags. Every flag defaults to true, so a new instance has all flags on
 * and a caller must switch off the ones it wants off. The two types share no base beyond
 * EntityBaseDto, so a flag added to one must be repeated in the other.
 */
using MelriRa.Infrastructure.Crosscutting.Dto;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
	public class FormulaLucroLiquidoDto : EntityBaseDto
	{
		public bool IncidirPrecoCusto { get; set; } = true;

		public bool IncidirCustoFixo { get; set; } = true;

		public bool IncidirComissao { get; set; } = true;

		public bool IncidirFrete { get; set; } = true;

		public bool IncidirSeguro { get; set; } = true;

		public bool IncidirImposto { get; set; } = true;

		public bool IncidirOutrasDespesas { get; set; } = true;

		public bool IncidirDesconto { get; set; } = true;
	}
	
	public class FormulaPontoEquilibrioDto : EntityBaseDto
	{
		public bool IncidirPrecoCusto { get; set; } = true;

		public bool IncidirCustoFixo { get; set; } = true;

		public bool IncidirComissao { get; set; } = true;

		public bool IncidirFrete { get; set; } = true;

		public bool IncidirSeguro { get; set; } = true;

		public bool IncidirImposto { get; set; } = true;

		public bool IncidirOutrasDespesas { get; set; } = true;

		public bool IncidirDesconto { get; set; } = true;
	}
}
