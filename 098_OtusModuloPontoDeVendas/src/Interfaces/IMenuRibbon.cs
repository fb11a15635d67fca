/*
 * Exposes a read-only sequence of ItemMenuAtalho entries named MenuRibbon.
 */
using System.Collections.Generic;

namespace Otus.Modulo.PontoDeVendas.Interfaces
{
    public interface IMenuRibbon
    {
        IEnumerable<ItemMenuAtalho> MenuRibbon { get; }
    }
}
