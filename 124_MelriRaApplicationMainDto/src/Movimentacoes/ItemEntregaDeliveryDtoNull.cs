/*
 * Null object for ItemEntregaDeliveryDto whose getters return empty, zero or false. Only getters
 * are overridden, so the inherited setters still store values that reads then ignore. Total and
 * the two item totals keep normal get/set behaviour.
 */
namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    using System.Collections.Generic;
    using System.Linq;
    using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;

    public class ItemEntregaDeliveryDtoNull : ItemEntregaDeliveryDto
    {
        public override string CodigoInterno => string.Empty;

        public override string Descricao => string.Empty;

        public override decimal Preco => decimal.Zero;

        public override decimal Quantidade => decimal.Zero;

        public override string Observacao => string.Empty;

        public override bool Cancelado => false;

        public override IEnumerable<ItemMesaContaAdicionalDto> Adicionais => Enumerable.Empty<ItemMesaContaAdicionalDto>();

        public override string ImpressoraReferencia => string.Empty;
    }
}
