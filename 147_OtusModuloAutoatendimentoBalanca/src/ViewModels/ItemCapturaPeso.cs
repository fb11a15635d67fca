/*
 * Marks an item as weighed on the scale, adding nothing to ItemBase.
 */
namespace Otus.Modulo.AutoatendimentoBalancas.ViewModels
{
    using MelriRa.Application.Main.Dto.Auxiliares.AutoatendimentoBalancas;

    public class ItemCapturaPeso: ItemBase
    {
        public ItemCapturaPeso(AutoatendimentoBalancaItemDto autoatendimentoBalancaItemDto)
            : base(autoatendimentoBalancaItemDto) {}
    }
}
