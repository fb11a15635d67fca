/*
 * Marks an item as entered by hand; capture code tests this type to use manual quantity.
 */
namespace Otus.Modulo.AutoatendimentoBalancas.ViewModels
{
    using MelriRa.Application.Main.Dto.Auxiliares.AutoatendimentoBalancas;

    public class ItemLancamentoManual: ItemBase
    {
        public ItemLancamentoManual(AutoatendimentoBalancaItemDto autoatendimentoBalancaItemDto)
            : base(autoatendimentoBalancaItemDto)
        {}
    }
}
