/*
 * Bundles two report sequences, the item lines and the grouped items, into one object whose
 * getters return each stored sequence as given.
 */
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Auxiliares.Restaurantes
{
    public class ItemMesaContaRelatorioDto
    {
        /// <summary>
        /// Both sequences start as Enumerable.Empty, so a new instance can be enumerated without a
        /// null check. A setter can still assign null.
        /// </summary>
        IEnumerable<ItensMesaContaRelatorioDto> itens = Enumerable.Empty<ItensMesaContaRelatorioDto>();
        IEnumerable<ItensAgrupadosMesaContaDto> itensAgrupados = Enumerable.Empty<ItensAgrupadosMesaContaDto>();

        public IEnumerable<ItensMesaContaRelatorioDto> Itens
        {
            get => itens;
            set => itens = value;
        }

        public IEnumerable<ItensAgrupadosMesaContaDto> ItensAgrupados
        {
            get => itensAgrupados;
            set => itensAgrupados = value;
        }
    }
}
