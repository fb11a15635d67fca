/*
 * Builds a fiscal-document product item for a medicine of type MedicamentoFarmaciaPopularLocal,
 * keeping its ItemFarmaciaPopularDto and pricing the item from that DTO.
 */
namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    using MelriRa.Application.Main.Dto.Movimentacoes;

    using Otus.Modulo.PontoDeVendas.Aggregates;

    public class ItemDocumentoFiscalFarmaciaPopular : ItemDocumentoFiscalProduto
    {
        public ItemDocumentoFiscalFarmaciaPopular(MedicamentoFarmaciaPopularLocal medicamentoFarmaciaPopularLocal)
            : base(medicamentoFarmaciaPopularLocal)
        {
            ItemFarmaciaPopularDto = medicamentoFarmaciaPopularLocal.ItemFarmaciaPopularDto;
            // This runs after the base constructor, so it replaces any PrecoUnitario the base set
            // with the DTO's ValorUnitarioVendaApresentacao.
            PrecoUnitario = this.ItemFarmaciaPopularDto.ValorUnitarioVendaApresentacao;
        }

        public ItemFarmaciaPopularDto ItemFarmaciaPopularDto { get; protected set; }
    }
}
