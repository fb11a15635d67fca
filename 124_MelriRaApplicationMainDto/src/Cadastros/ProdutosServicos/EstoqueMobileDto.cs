/*
 * Base stock entry for mobile clients, with quantities and a fractional-sale flag. The KnownType
 * list lets data-contract serialization accept the serial, grid, lot and Null subtypes wherever
 * this base type is declared.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
	[KnownType(typeof(EstoqueSerialMobileDto))]
    [KnownType(typeof(EstoqueGradeMobileDto))]
    [KnownType(typeof(EstoqueLoteMobileDto))]
    [KnownType(typeof(EstoqueMobileDtoNull))]
    [KnownType(typeof(EstoqueMobileDto))]
    public class EstoqueMobileDto
	{
		/// <summary>
		/// _type and Id default to empty strings; the decimals and the flag default to zero and
		/// false.
		/// </summary>
		public virtual string _type { get; set; } = string.Empty;
		public virtual string Id { get; set; } = string.Empty;
		public virtual decimal Quantidade { get; set; }
        public virtual decimal QuantidadeSaldo { get; set; }
		public virtual decimal QuantidadeInformada { get; set; }
		public virtual bool PermiteVendaFracionada { get; set; }

	}
}
